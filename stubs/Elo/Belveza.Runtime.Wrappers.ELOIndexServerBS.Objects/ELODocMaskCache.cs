// Stand-in for the vendor's ELO index server wrapper (Belveza.Runtime.Wrappers.ELOIndexServerBS,
// stubs/Elo): the masks a wrapper has read, by the id they were asked for.
using System;
using System.Collections.Generic;

namespace Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects
{
    public class ELODocMaskCache
    {
        private readonly Func<string, ELODocMask> m_read;
        private readonly Dictionary<string, ELODocMask> m_masks = new Dictionary<string, ELODocMask>(StringComparer.OrdinalIgnoreCase);

        internal ELODocMaskCache(Func<string, ELODocMask> read)
        {
            m_read = read;
        }

        /// <summary>
        /// The mask with this number, GUID or name, read from the server on first use; null for
        /// an empty id or a mask the repository does not have (which is not cached, so a mask
        /// created later is found).
        /// </summary>
        public ELODocMask this[string maskId]
        {
            get
            {
                if (string.IsNullOrWhiteSpace(maskId))
                    return null;

                lock (m_masks)
                {
                    ELODocMask mask;
                    if (!m_masks.TryGetValue(maskId, out mask))
                    {
                        mask = m_read(maskId);
                        if (mask != null)
                            m_masks[maskId] = mask;
                    }
                    return mask;
                }
            }
        }

        internal void Clear()
        {
            lock (m_masks)
                m_masks.Clear();
        }
    }
}
