/*
 * Maps the side-bar's JSON file, named sidebar.json by its attribute, onto five lists of pages,
 * tile sets, tiles, profiles and scripts. Each item type adds only a Name to its JsonConfigItem
 * base. Fields the class does not know are kept in ExtensionData and written back unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration.SideBar
{
    /// <summary>
    /// The JSON file of the side-bar: its pages, tile sets, tiles, profiles and scripts.
    /// </summary>
    [JsonConfigFile("sidebar.json")]
    public class SideBarConfig
    {
        /// <summary>
        /// The lists start empty, so a new config has no null list. So does a file that lacks one
        /// of the keys, because Json.NET then never calls that property's setter.
        /// </summary>
        private BindingList<TilePage> m_tilePages = new BindingList<TilePage>();
        private BindingList<TileSet> m_tileSets = new BindingList<TileSet>();
        private BindingList<TileItem> m_tileItems = new BindingList<TileItem>();
        private BindingList<SideBarProfile> m_profiles = new BindingList<SideBarProfile>();
        private BindingList<SideBarScript> m_scripts = new BindingList<SideBarScript>();

        public SideBarConfig()
        {
        }

        [JsonProperty]
        public BindingList<TilePage> TilePages
        {
            get { return m_tilePages; }
            // A JSON null arrives here as null and is replaced with an empty list, so TilePages is
            // never null. The setter is private and marked [JsonProperty], so Json.NET can set it
            // but other code can only change the list's contents. The other four lists work the
            // same way.
            private set { m_tilePages = value ?? new BindingList<TilePage>(); }
        }

        [JsonProperty]
        public BindingList<TileSet> TileSets
        {
            get { return m_tileSets; }
            private set { m_tileSets = value ?? new BindingList<TileSet>(); }
        }

        [JsonProperty]
        public BindingList<TileItem> TileItems
        {
            get { return m_tileItems; }
            private set { m_tileItems = value ?? new BindingList<TileItem>(); }
        }

        [JsonProperty]
        public BindingList<SideBarProfile> Profiles
        {
            get { return m_profiles; }
            private set { m_profiles = value ?? new BindingList<SideBarProfile>(); }
        }

        [JsonProperty]
        public BindingList<SideBarScript> Scripts
        {
            get { return m_scripts; }
            private set { m_scripts = value ?? new BindingList<SideBarScript>(); }
        }

        /// <summary>
        /// Fields of the file this class has no property for; they are written back unchanged.
        /// </summary>
        [JsonExtensionData]
        private IDictionary<string, JToken> ExtensionData { get; set; }
    }

    /// <summary>
    /// The item types hold only a Name, and none overrides ToString here, so what a list shows for
    /// an item comes from the base class.
    /// </summary>
    [Serializable]
    public class TilePage : JsonConfigItem<TilePage>
    {
        public TilePage()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class TileSet : JsonConfigItem<TileSet>
    {
        public TileSet()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class TileItem : JsonConfigItem<TileItem>
    {
        public TileItem()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class SideBarProfile : JsonConfigItem<SideBarProfile>
    {
        public SideBarProfile()
        {
        }

        public string Name { get; set; }
    }

    [Serializable]
    public class SideBarScript : JsonConfigItem<SideBarScript>
    {
        public SideBarScript()
        {
        }

        public string Name { get; set; }
    }
}
