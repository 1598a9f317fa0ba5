/*
 * Declares the numeric codes shared by the program for locator models, antenna modes, datalog
 * record kinds, direction readings, download operations and date formats, plus one struct that
 * groups the fields of a single datalog entry. Most of these types carry the Serializable
 * attribute, but the two download enums don't.
 */
using System;

namespace vLocFormsCpp
{
    [Serializable()]
    public enum LocatorType
    {
        /// <summary>
        /// Each value is set explicitly, so reordering members keeps every number, while changing a
        /// number changes the meaning of any stored or serialized value.
        /// </summary>
        None = 0,
        vLocPro  = 1,  // Original vLoc
        vLocBoot = 2,  // Original vLocBoot
        vLocPro2 = 3,  // First vLocPro2 model.
        vLocDM2  = 4,  // vLocPro2 configured for DM locating.
        vLocML2  = 5,  // vLocPro2 configured for ML locating.
        vLoc9800 = 6,
        vLoc3H   = 7,  // 3 Hertz locators.
        vLocVB   = 8,  // All VB locators.
        vLoc5000 = 9,
        vLocUTTO = 10,
    };

    [Serializable()]
    public enum AntennaModeType
    {
        peak = 0,  // Peak detection only.
        /// <summary>
        /// The @ prefix lets the keyword null serve as a member name, so code must write
        /// AntennaModeType.@null.
        /// </summary>
        @null = 1, // Null detection only.
        sonde = 2,
        broad = 3, // Broadcase instead of walkover locating.
        peakarrows = 4,
    };

    [Serializable()]
    public enum DatalogType
    {
        /// <summary>
        /// A negative member means this enum's underlying type has to stay signed.
        /// </summary>
        UNPROGRAMMED = -1,
        BLANK = 0,
        ELF_LOG = 1,
        A_FRAME_LOG = 2,
        LOC_LOG = 3,
        ML_LOC = 4,
        ML_DEDICATED = 5,
        ML_DUAL = 6,
        VB_LOG = 7
    }

    [Serializable()]
    public enum SignalDirectionType
    {
        none = 0,
        forward = 1,
	    forward_flashing = 2,
	    backward = 3,
        backward_flashing = 4
    };

    [Serializable()]
    public enum AFrameDirectionType
    {
        forward = 0,
        backward = 1,
        undetermined = 2  // Don't know or not enough information is available to determine direction.
    };

    [Serializable()]
    public enum DmDirectionType
    {
        /// <summary>
        /// Forward and backward are numbered opposite to AFrameDirectionType, so casting 0 gives
        /// backward here but forward there; only undetermined (2) matches in both.
        /// </summary>
        undetermined = 2,
        forward = 1,
        backward = 0
    };

    public enum DOWNLOAD_DIRECTION
    {
        Down = 0,
        Up = 1
    };

    public enum DOWNLOAD_TARGET
    {
        /// <summary>
        /// Invalid lies outside the 0 to 10 range that the real targets use.
        /// </summary>
        Invalid = -1,
        Code = 0,
        HardwareConfig = 1,
        SoftwareConfig = 2,
        FrequencyTable = 3,
        MenuProfile = 4,
        SplashScreen = 5,
        FrequencyProfile = 6,
        LocatorLogUpload = 7,
        DmLogUpload = 8,
        AFrameLogUpload = 9,
        VbLogUpload = 10
    };

    [Serializable()]
    public enum VectorBarType
    {
	    VB_Standard = 0,
	    VB_20       = 1,	// 20khz settings.
	    VB_Extend   = 2
    };

    //-----------------------------------------------------------------

    [Serializable()]
    public struct DatalogData
    {
        /// <summary>
        /// DatalogData is a struct, so it is copied whole on assignment; Depth and Reading3 are its
        /// only 16-bit signed fields and can hold negative values.
        /// </summary>
        public DatalogType LogType;
        public AntennaModeType AntennaMode;
        public UInt32 Current;
        public Int16 Depth;
        public UInt32 Frequency;
        public UInt32 Reading1;
        public UInt32 Reading2;
        public Int16 Reading3;
        public Int32 Longitude;
        public Int32 Latitude;
        public UInt32 Distance;
        public UInt32 Time;
        public UInt32 Date;
        public UInt32 Hdop;

    };


    //-----------------------------------------------------------------

    [Serializable()]
    public enum DatalogDateFormat
    {
        UkDate = 0,
        UsDate = 1,
        CnDate = 2,
    };



}
