/*
 * A protobuf-net container whose only member, field 1, repeats Language_BirdsPartyItem rows in
 * list order. Fields it does not map are kept in its extension object, so they survive a
 * read-then-write cycle.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    [Serializable, ProtoContract(Name = @"Language_BirdsParty")]
    public class Language_BirdsParty : IExtensible
    {

        #region Fields
        private readonly List<FenbeNex.Language_BirdsPartyItem> _mSzDataList = new List<FenbeNex.Language_BirdsPartyItem>();

        #endregion
        #region Properties
        /// <summary>
        /// There is no setter, so protobuf-net adds decoded rows to this same list; reading into an
        /// instance that already has rows appends to them.
        /// </summary>
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Language_BirdsPartyItem> mSzDataList
        {
            get { return _mSzDataList; }
        }

        #endregion

        #region Implement IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
    }
}
