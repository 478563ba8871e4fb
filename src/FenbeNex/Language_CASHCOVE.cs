/*
 * Defines two protobuf-net contracts: Language_CASHCOVEItem, a row holding an int mID and five
 * strings under member numbers 1 to 6, and Language_CASHCOVE, whose field 1 repeats those rows.
 * Writing a container emits each row as a nested message in list order. Reading builds rows
 * through the parameterless constructor, so any member missing from the stream keeps its
 * initializer value. Both classes hold unrecognized fields in a lazily created extension object,
 * so data from a newer layout survives a read-then-write cycle.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    [Serializable, ProtoContract(Name = @"Language_CASHCOVEItem")]
    public class Language_CASHCOVEItem : IExtensible
    {
        #region constructor
        public Language_CASHCOVEItem() {
        }
        #endregion
        #region Fields
        private int _mID;
        private string _cnValue = string.Empty;
        private string _enValue = string.Empty;
        private string _viValue = string.Empty;
        private string _thValue = string.Empty;
        private string _inValue = string.Empty;

        #endregion
        #region Properties
        /// <summary>
        /// The number, not the property name, identifies each member in the binary data, so
        /// renumbering a member breaks existing data. TwosComplement writes a plain varint, so mID
        /// = -1 takes ten bytes while 300 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }

        /// <summary>
        /// Because it equals the DefaultValue, an empty cnValue is left out of the output and reads
        /// back as string.Empty from the field initializer.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"cnValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string cnValue
        {
            get { return _cnValue; }
            set { _cnValue = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"viValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string viValue
        {
            get { return _viValue; }
            set { _viValue = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }

        #endregion

        #region Implement IExtensible
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [Serializable, ProtoContract(Name = @"Language_CASHCOVE")]
    public class Language_CASHCOVE : IExtensible
    {
        #region Fields
        /// <summary>
        /// Readonly and created up front, so mSzDataList is never null; an empty list writes no
        /// bytes for field 1.
        /// </summary>
        private readonly List<FenbeNex.Language_CASHCOVEItem> _mSzDataList = new List<FenbeNex.Language_CASHCOVEItem>();

        #endregion
        #region Properties
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Language_CASHCOVEItem> mSzDataList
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
