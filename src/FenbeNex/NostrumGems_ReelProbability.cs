using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    /// <summary>
    /// One row of the NostrumGems_ReelProbability table. Stored rows match fields by their ProtoMember numbers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"NostrumGems_ReelProbabilityItem")]
    public class NostrumGems_ReelProbabilityItem : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"NostrumGems_ReelProbability")]
    public class NostrumGems_ReelProbability : IExtensible
    {
        private readonly List<NostrumGems_ReelProbabilityItem> _mSzDataList = new List<NostrumGems_ReelProbabilityItem>();

        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<NostrumGems_ReelProbabilityItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
