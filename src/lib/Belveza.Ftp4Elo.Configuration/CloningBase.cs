using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A record that can be edited as a copy: the editor works on a deep clone and compares the
    /// MD5 of the serialized state to see whether anything changed.
    /// </summary>
    public interface ICloningBase : ICloneable
    {
        string GetMD5();
    }

    /// <summary>
    /// Deep clone and state hash through binary serialization; derived classes are
    /// [Serializable] and mark back-references (to a parent or the ServerConfig) [NonSerialized].
    /// </summary>
    [Serializable]
    public abstract class CloningBase<T> : ICloningBase where T : CloningBase<T>
    {
        protected CloningBase()
        {
        }

        public virtual T Clone()
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public string GetMD5()
        {
            using (var stream = new MemoryStream())
            using (var md5 = MD5.Create())
            {
                new BinaryFormatter().Serialize(stream, this);
                return BitConverter.ToString(md5.ComputeHash(stream.ToArray())).Replace("-", string.Empty);
            }
        }
    }

    /// <summary>
    /// A record that tracks unsaved changes.
    /// </summary>
    public interface IDirty
    {
        bool IsDirty { get; set; }
    }

    /// <summary>
    /// A list that belongs to a ServerConfig, so a change to it marks that configuration dirty.
    /// </summary>
    public interface IAssociatedServerConfig
    {
        ServerConfig GetServerConfig();
    }

    /// <summary>
    /// A record or editor that checks its data before the data dialog saves it.
    /// </summary>
    public interface ISaveEvents
    {
        bool OnValidate();
    }
}
