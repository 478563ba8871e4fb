/*
 * Sets out the protobuf-net layout for Language_Lottery. Language_LotteryItem holds an int mID and
 * three strings, enValue, thValue and inValue, numbered 1 to 4, and the container repeats those
 * rows under member 1. This row has no cnValue or viValue, and its string members sit at different
 * numbers than in the six-string item types. Bytes written for one of those types therefore decode
 * here with each string under a different member.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace FenbeNex
{
    [Serializable, ProtoContract(Name = @"Language_LotteryItem")]
    public class Language_LotteryItem : IExtensible
    {
        #region constructor
        public Language_LotteryItem() {
        }
        #endregion
        #region Fields
        private int _mID;
        private string _enValue = string.Empty;
        private string _thValue = string.Empty;
        private string _inValue = string.Empty;

        #endregion
        #region Properties
        [ProtoMember(1, IsRequired = false, Name = @"mID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mID
        {
            get { return _mID; }
            set { _mID = value; }
        }

        /// <summary>
        /// Number 2 here, so a cnValue written by a six-string row, which also uses member 2, would
        /// decode into this enValue.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"enValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string enValue
        {
            get { return _enValue; }
            set { _enValue = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"thValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string thValue
        {
            get { return _thValue; }
            set { _thValue = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"inValue", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string inValue
        {
            get { return _inValue; }
            set { _inValue = value; }
        }

        #endregion

        #region Implement IExtensible
        /// <summary>
        /// Also catches members 5 and 6 when a six-string row is read as this type, keeping them
        /// for re-serialization.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

    [Serializable, ProtoContract(Name = @"Language_Lottery")]
    public class Language_Lottery : IExtensible
    {
        #region Fields
        private readonly List<FenbeNex.Language_LotteryItem> _mSzDataList = new List<FenbeNex.Language_LotteryItem>();

        #endregion
        #region Properties
        /// <summary>
        /// An empty list writes nothing, and a stream without field 1 leaves the list empty, not
        /// null.
        /// </summary>
        [ProtoMember(1, Name = @"mSzDataList", DataFormat = DataFormat.Default)]
        public List<Language_LotteryItem> mSzDataList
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
