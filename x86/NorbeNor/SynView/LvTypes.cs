/*
 * Declares the named uint constants for camera, stream, serial-port, I/O, rendering and
 * image-processing settings in this namespace; the code holds only values, no logic. Most enums
 * are plain choices whose members form a run of consecutive numbers, while those marked Flags are
 * bit masks meant to be combined with |. Several enums give more than one name to the same value,
 * and a few share a whole value set with another enum, so casting between those keeps the number
 * unchanged. Members are not declared in value order, so sorting or comparing by value does not
 * follow the source order.
 */
namespace NorbeNor.SynView
{
    /// <summary>
    /// Luminance has the lowest value, and Red, Green and Blue follow it one apart. The same order
    /// holds in LvUniLUTSelector, but the two enums use different numbers, so a cast between them
    /// does not map Red to Red.
    /// </summary>
    public enum LvLUTSelector : uint
    {
        Blue = 1345126403,
        Green = 1345126402,
        Luminance = 1345126400,
        Red = 1345126401,
    }

    public enum LvLensControlCalibrationStatus : uint
    {
        Invalid = 1347223552,
        Valid = 1347223553,
    }

    /// <summary>
    /// Direct is the lowest value and FromPlus comes before FromMinus, although the declaration
    /// lists them the other way round.
    /// </summary>
    public enum LvLensControlTargetApproach : uint
    {
        Direct = 1345060864,
        FromMinus = 1345060866,
        FromPlus = 1345060865,
    }

    /// <summary>
    /// These are small indices rather than the large codes used elsewhere: 0 to 5 in a run, then
    /// BuildDate at 10.
    /// </summary>
    public enum LvLibInfo : uint
    {
        AppDataPath = 1,
        BinPath = 0,
        BuildDate = 10,
        CfgPath = 3,
        InstPath = 4,
        IniFile = 5,
        UserDataPath = 2,
    }

    /// <summary>
    /// NoConnect is the lowest value, followed one apart by TriState, TTL, LVDS, RS422 and
    /// OptoCoupled.
    /// </summary>
    public enum LvLineFormat : uint
    {
        LVDS = 1343225859,
        NoConnect = 1343225856,
        OptoCoupled = 1343225861,
        RS422 = 1343225860,
        TriState = 1343225857,
        TTL = 1343225858,
    }

    public enum LvLineMode : uint
    {
        Input = 1343160320,
        Output = 1343160321,
    }

    /// <summary>
    /// The 32 lines are consecutive, so Line n equals Line1 plus (n - 1). For example, Line10 is
    /// 1343094784 + 9 = 1343094793, and Line32 is 1343094784 + 31 = 1343094815.
    /// </summary>
    public enum LvLineSelector : uint
    {
        Line1 = 1343094784,
        Line2 = 1343094785,
        Line3 = 1343094786,
        Line4 = 1343094787,
        Line5 = 1343094788,
        Line6 = 1343094789,
        Line7 = 1343094790,
        Line8 = 1343094791,
        Line9 = 1343094792,
        Line10 = 1343094793,
        Line11 = 1343094794,
        Line12 = 1343094795,
        Line13 = 1343094796,
        Line14 = 1343094797,
        Line15 = 1343094798,
        Line16 = 1343094799,
        Line17 = 1343094800,
        Line18 = 1343094801,
        Line19 = 1343094802,
        Line20 = 1343094803,
        Line21 = 1343094804,
        Line22 = 1343094805,
        Line23 = 1343094806,
        Line24 = 1343094807,
        Line25 = 1343094808,
        Line26 = 1343094809,
        Line27 = 1343094810,
        Line28 = 1343094811,
        Line29 = 1343094812,
        Line30 = 1343094813,
        Line31 = 1343094814,
        Line32 = 1343094815,
    }

    /// <summary>
    /// Off is the lowest value and ExposureActive is one above it. The timers, user outputs and
    /// then the counters follow in that order of value, which differs from the alphabetical
    /// declaration.
    /// </summary>
    public enum LvLineSource : uint
    {
        Counter1 = 1343291406,
        Counter2 = 1343291407,
        Counter3 = 1343291408,
        Counter4 = 1343291409,
        ExposureActive = 1343291393,
        Off = 1343291392,
        Timer1Active = 1343291394,
        Timer2Active = 1343291395,
        Timer3Active = 1343291396,
        Timer4Active = 1343291397,
        UserOutput1 = 1343291398,
        UserOutput2 = 1343291399,
        UserOutput3 = 1343291400,
        UserOutput4 = 1343291401,
        UserOutput5 = 1343291402,
        UserOutput6 = 1343291403,
        UserOutput7 = 1343291404,
        UserOutput8 = 1343291405,
    }

    /// <summary>
    /// Many formats carry two or three names for one value; for example, BGR8 and BGR8Packed are
    /// both 35127317. Because of this, ToString on such a value may return any of its alias names,
    /// so code should compare values rather than names.
    /// </summary>
    public enum LvPixelFormat : uint
    {
        BayerBG8 = 17301515,
        BayerBG10 = 17825807,
        BayerBG10Packed = 17563689,
        BayerBG12 = 17825811,
        BayerBG12Packed = 17563693,
        BayerBG16 = 17825841,
        BayerGB8 = 17301514,
        BayerGB10 = 17825806,
        BayerGB10Packed = 17563688,
        BayerGB12 = 17825810,
        BayerGB12Packed = 17563692,
        BayerGB16 = 17825840,
        BayerGR8 = 17301512,
        BayerGR10 = 17825804,
        BayerGR10Packed = 17563686,
        BayerGR12 = 17825808,
        BayerGR12Packed = 17563690,
        BayerGR16 = 17825838,
        BayerRG8 = 17301513,
        BayerRG10 = 17825805,
        BayerRG10Packed = 17563687,
        BayerRG12 = 17825809,
        BayerRG12Packed = 17563691,
        BayerRG16 = 17825839,
        BGR8 = 35127317,
        BGR8Packed = 35127317,
        BGR10 = 36700185,
        BGR10Packed = 36700185,
        BGR12 = 36700187,
        BGR12Packed = 36700187,
        BGR16 = 36700235,
        BGR16Packed = 36700235,
        /// <summary>
        /// BGR555P and BGR555p are separate identifiers because C# names are case-sensitive, yet
        /// both hold 34603233. A case-sensitive Enum.Parse accepts each spelling, and both give the
        /// same value.
        /// </summary>
        BGR555P = 34603233,
        BGR555p = 34603233,
        BGR565P = 34603062,
        BGR565p = 34603062,
        BGR565Packed = 34603062,
        BGRA8 = 35651607,
        BGRA8Packed = 35651607,
        BGRa8 = 35651607,
        Mono8 = 17301505,
        Mono8S = 17301506,
        Mono8s = 17301506,
        Mono8Signed = 17301506,
        Mono10 = 17825795,
        Mono10Packed = 17563652,
        Mono12 = 17825797,
        Mono12Packed = 17563654,
        Mono14 = 17825829,
        Mono16 = 17825799,
        RGB8 = 35127316,
        RGB8Packed = 35127316,
        RGB8_Planar = 35127329,
        RGB8Planar = 35127329,
        RGB10 = 36700184,
        RGB10Packed = 36700184,
        RGB10_Planar = 36700194,
        RGB10Planar = 36700194,
        RGB12 = 36700186,
        RGB12Packed = 36700186,
        RGB12V1Packed = 35913780,
        RGB12_Planar = 36700195,
        RGB12Planar = 36700195,
        RGB16 = 36700211,
        RGB16Packed = 36700211,
        RGB16_Planar = 36700196,
        RGB16Planar = 36700196,
        /// <summary>
        /// RGB10P32, RGB10p32 and RGB10V2Packed all share 35651613, while RGB10V1Packed is one
        /// lower at 35651612, so the V1 and V2 variants are distinct formats.
        /// </summary>
        RGB10P32 = 35651613,
        RGB10p32 = 35651613,
        RGB10V1Packed = 35651612,
        RGB10V2Packed = 35651613,
        RGB565P = 34603061,
        RGB565p = 34603061,
        RGB565Packed = 34603061,
        RGBA8 = 35651606,
        RGBA8Packed = 35651606,
        RGBa8 = 35651606,
        YCbCr411_8 = 34340954,
        YCbCr411_8_CbYYCrYY = 34340924,
        YCbCr422_8 = 34603067,
        YCbCr422_8_CbYCrY = 34603075,
        YCbCr601_411_8_CbYYCrYY = 34340927,
        YCbCr601_422_8 = 34603070,
        YCbCr601_422_8_CbYCrY = 34603076,
        YCbCr601_8_CbYCr = 35127357,
        YCbCr709_411_8_CbYYCrYY = 34340930,
        YCbCr709_422_8 = 34603073,
        YCbCr709_422_8_CbYCrY = 34603077,
        YCbCr709_8_CbYCr = 35127360,
        YCbCr8 = 35127387,
        YCbCr8_CbYCr = 35127354,
        /// <summary>
        /// YUV411_8, YUV411_8_UYYVYY and YUV411Packed share one value. In contrast, YUV422_8 equals
        /// YUV422YUYVPacked (34603058), not YUV422Packed, which equals YUV422_8_UYVY (34603039).
        /// </summary>
        YUV411_8 = 34340894,
        YUV411_8_UYYVYY = 34340894,
        YUV411Packed = 34340894,
        YUV422_8 = 34603058,
        YUV422_8_UYVY = 34603039,
        YUV422Packed = 34603039,
        YUV422YUYVPacked = 34603058,
        YUV8 = 35127328,
        YUV8_UYV = 35127328,
        YUV444Packed = 35127328,
    }

    /// <summary>
    /// None is the lowest value, and ExternalADC1 to ExternalADC4 follow it as None + 1 to None +
    /// 4.
    /// </summary>
    public enum LvPowerSwitchBoundADC : uint
    {
        ExternalADC1 = 1344995329,
        ExternalADC2 = 1344995330,
        ExternalADC3 = 1344995331,
        ExternalADC4 = 1344995332,
        None = 1344995328,
    }

    public enum LvPowerSwitchCurrentAction : uint
    {
        AdjustPosition = 1344733187,
        Calibrate = 1344733186,
        Drive = 1344733188,
        Idle = 1344733184,
        Pulse = 1344733185,
    }

    /// <summary>
    /// LvPowerSwitchDriveAll has the same member names but values 65536 higher. For example, Plus
    /// is 1344864257 here and 1344929793 there, so a direct cast between the two enums gives a
    /// value that names no member.
    /// </summary>
    public enum LvPowerSwitchDrive : uint
    {
        Minus = 1344864258,
        Off = 1344864256,
        Plus = 1344864257,
    }

    public enum LvPowerSwitchDriveAll : uint
    {
        Minus = 1344929794,
        Off = 1344929792,
        Plus = 1344929793,
    }

    public enum LvPowerSwitchSelector : uint
    {
        PowerSwitch1 = 1344798720,
        PowerSwitch2 = 1344798721,
        PowerSwitch3 = 1344798722,
        PowerSwitch4 = 1344798723,
    }

    /// <summary>
    /// These operations are small indices from 0 to 4, not bit flags, so only one can be named per
    /// value and they cannot be combined.
    /// </summary>
    public enum LvQueueOperation : uint
    {
        AllDiscard = 4,
        AllToInput = 2,
        InputToOutput = 0,
        OutputDiscard = 1,
        UnqueuedToInput = 3,
    }

    public enum LvRegionSelector : uint
    {
        Region0 = 1348141056,
        Region1 = 1348141057,
        Region2 = 1348141058,
        Region3 = 1348141059,
    }

    /// <summary>
    /// These bits combine with |, and None (0) means no behaviour is selected. For example,
    /// RepaintBackground | IgnoreInvalidWinHandle is 1 | 4 = 5.
    /// </summary>
    [System.Flags]
    public enum LvRenderFlags : uint
    {
        DontPaintIncomplete = 2,
        IgnoreInvalidWinHandle = 4,
        None = 0,
        RepaintBackground = 1,
    }

    public enum LvRenderType : uint
    {
        FullSize = 1346633728,
        ScaleToFit = 1346633729,
        ScaleToSize = 1346633730,
        ScaleToTiles = 1346633731,
    }

    /// <summary>
    /// Apart from Info, the feature ids form one run from LvAutoDisplay (74448896) to
    /// LvAutoTileCalculation (74448910). Info lies far outside that run.
    /// </summary>
    public enum LvRendererFtr : uint
    {
        Info = 258998272,
        LvAutoDisplay = 74448896,
        LvAutoTileCalculation = 74448910,
        LvCenterImage = 74448905,
        LvColumns = 74448907,
        LvDisableScaleDown = 74448904,
        LvDisableScaleUp = 74448903,
        LvHeight = 74448901,
        LvIgnoreAspectRatio = 74448902,
        LvNumberOfTiles = 74448906,
        LvOffsetX = 74448898,
        LvOffsetY = 74448899,
        LvRenderType = 74448897,
        LvRows = 74448908,
        LvTileGap = 74448909,
        LvWidth = 74448900,
    }

    /// <summary>
    /// All is 15, which covers RemoteFtr, LocalFtr and GenTlFtr (1 + 2 + 4) and one further low
    /// bit. IgnoreVersion (256) and IgnoreModel (512) lie outside it, so they must be ORed in
    /// separately; All | IgnoreVersion is 271.
    /// </summary>
    [System.Flags]
    public enum LvSaveFlag : uint
    {
        All = 15,
        GenTlFtr = 4,
        IgnoreModel = 512,
        IgnoreVersion = 256,
        LocalFtr = 2,
        None = 0,
        RemoteFtr = 1,
    }

    /// <summary>
    /// The values rise with the rate, from Baud2400 at 1346699264 to Baud115200 at 1346699271, so a
    /// numeric comparison orders them by speed even though the declaration order does not.
    /// </summary>
    public enum LvSerialPortBaudRate : uint
    {
        Baud9600 = 1346699266,
        Baud19200 = 1346699268,
        Baud38400 = 1346699269,
        Baud57600 = 1346699270,
        Baud115200 = 1346699271,
        Baud4800 = 1346699265,
        Baud2400 = 1346699264,
        Baud14400 = 1346699267,
    }

    /// <summary>
    /// Success is the lowest value. Every error status lies above it, from Timeout (Success + 1) to
    /// Overflow (Success + 6).
    /// </summary>
    public enum LvSerialPortCommandStatus : uint
    {
        CommunicationError = 1346961411,
        FrameError = 1346961412,
        PortBusy = 1346961410,
        ParityError = 1346961413,
        Success = 1346961408,
        Timeout = 1346961409,
        Overflow = 1346961414,
    }

    public enum LvSerialPortDataBits : uint
    {
        DataBits7 = 1346830336,
        DataBits8 = 1346830337,
    }

    public enum LvSerialPortParity : uint
    {
        Even = 1346764802,
        None = 1346764800,
        Odd = 1346764801,
    }

    public enum LvSerialPortStopBits : uint
    {
        StopBits1 = 1346895872,
        StopBits1dot5 = 1346895873,
        StopBits2 = 1346895874,
    }

    public enum LvSpecialPurposeTriggerActivation : uint
    {
        FallingEdge = 1343815681,
        RisingEdge = 1343815680,
    }

    public enum LvSpecialPurposeTriggerSelector : uint
    {
        ImageStampsReset = 1343684608,
    }

    /// <summary>
    /// The values run Off, then Line1 to Line8, and then Line17 follows Line8 directly (1343750152
    /// to 1343750153). This means Line1 + (n - 1) only gives the right member up to Line8, and the
    /// Action members come after Line24.
    /// </summary>
    public enum LvSpecialPurposeTriggerSource : uint
    {
        Action1 = 1343750161,
        Action2 = 1343750162,
        Action3 = 1343750163,
        Action4 = 1343750164,
        Action5 = 1343750165,
        Action6 = 1343750166,
        Action7 = 1343750167,
        Action8 = 1343750168,
        Line1 = 1343750145,
        Line2 = 1343750146,
        Line3 = 1343750147,
        Line4 = 1343750148,
        Line5 = 1343750149,
        Line6 = 1343750150,
        Line7 = 1343750151,
        Line8 = 1343750152,
        Line17 = 1343750153,
        Line18 = 1343750154,
        Line19 = 1343750155,
        Line20 = 1343750156,
        Line21 = 1343750157,
        Line22 = 1343750158,
        Line23 = 1343750159,
        Line24 = 1343750160,
        Off = 1343750144,
    }

    public enum LvStreamAcquisitionModeSelector : uint
    {
        Default = 1346109440,
    }

    /// <summary>
    /// Apart from Info, the ids fall into two separate runs: the Lv-prefixed ones from 71303168 to
    /// 71303181, and the Stream-prefixed ones from 37748736 to 37748740.
    /// </summary>
    public enum LvStreamFtr : uint
    {
        Info = 255852544,
        LvAutoAllocateProcessBuffers = 71303172,
        LvAwaitDeliveryLimit = 71303171,
        LvCalcPayloadSize = 71303169,
        LvNumAborted = 71303180,
        LvNumAnnounced = 71303176,
        LvNumAwaitDelivery = 71303178,
        LvNumDelivered = 71303174,
        LvNumQueued = 71303177,
        LvNumStarted = 71303181,
        LvNumUnderrun = 71303175,
        LvPostponeQueueBuffers = 71303170,
        LvPreallocateProcessBuffers = 71303173,
        LvStreamDisplayName = 71303168,
        LvIsGrabbing = 71303179,
        StreamAcquisitionModeSelector = 37748738,
        StreamAnnouncedBufferCount = 37748737,
        StreamAnnounceBufferMinimum = 37748739,
        StreamID = 37748736,
        StreamType = 37748740,
    }

    /// <summary>
    /// Default (0) is the only member, so no start option bits are named.
    /// </summary>
    [System.Flags]
    public enum LvStreamStartFlags : uint
    {
        Default = 0,
    }

    /// <summary>
    /// Kill is the single option bit, and Default is 0 with no bits set.
    /// </summary>
    [System.Flags]
    public enum LvStreamStopFlags : uint
    {
        Default = 0,
        Kill = 1,
    }

    /// <summary>
    /// LvTLType has most of the same names, plus Mixed as its lowest value, but its numbers differ
    /// from these. For example, GEV is 1346174977 here and 1345781762 in LvTLType, so matching the
    /// two needs a name-by-name mapping rather than a cast.
    /// </summary>
    public enum LvStreamType : uint
    {
        Custom = 1346174976,
        GEV = 1346174977,
        iAM = 1346174981,
        ICUBE = 1346174979,
        SIM = 1346174980,
        U3V = 1346174978,
    }

    public enum LvStrobeDropMode : uint
    {
        DelayFrame = 1348075521,
        DropStrobe = 1348075520,
    }

    public enum LvStrobeDurationMode : uint
    {
        Free = 1348009985,
        FrameRateRelated = 1348009984,
    }

    public enum LvStrobeEnable : uint
    {
        AllClusters = 1347944449,
        LEDCluster1 = 1347944450,
        LEDCluster2 = 1347944451,
        Off = 1347944448,
    }

    /// <summary>
    /// The TL and Gev ids form one run from TLVendorName (34603008) to GenTLSFNCVersionMinor
    /// (34603026). LvSystemDisplayName and Info lie outside that run.
    /// </summary>
    public enum LvSystemFtr : uint
    {
        GenTLSFNCVersionMajor = 34603025,
        GenTLSFNCVersionMinor = 34603026,
        GenTLVersionMajor = 34603014,
        GenTLVersionMinor = 34603015,
        GevInterfaceDefaultGateway = 34603024,
        GevInterfaceDefaultSubnetMask = 34603023,
        GevInterfaceDefaultIPAddress = 34603022,
        GevInterfaceMACAddress = 34603021,
        GevVersionMajor = 34603016,
        GevVersionMinor = 34603017,
        Info = 252706816,
        InterfaceID = 34603020,
        InterfaceType = 34603027,
        InterfaceSelector = 34603019,
        InterfaceUpdateList = 34603018,
        LvSystemDisplayName = 68157440,
        TLID = 34603010,
        TLModelName = 34603009,
        TLPath = 34603012,
        TLType = 34603013,
        TLVendorName = 34603008,
        TLVersion = 34603011,
    }

    public enum LvTLType : uint
    {
        Custom = 1345781761,
        GEV = 1345781762,
        iAM = 1345781766,
        ICUBE = 1345781764,
        Mixed = 1345781760,
        SIM = 1345781765,
        U3V = 1345781763,
    }

    public enum LvTimerSelector : uint
    {
        Timer1 = 1343553536,
        Timer2 = 1343553537,
        Timer3 = 1343553538,
        Timer4 = 1343553539,
    }

    /// <summary>
    /// Off is the lowest value and FrameTrigger is Off + 1. The counter ends and then the user
    /// outputs follow one apart, ending with UserOutput8 at Off + 13.
    /// </summary>
    public enum LvTimerTriggerSource : uint
    {
        Counter1End = 1343619074,
        Counter2End = 1343619075,
        Counter3End = 1343619076,
        Counter4End = 1343619077,
        FrameTrigger = 1343619073,
        Off = 1343619072,
        UserOutput1 = 1343619078,
        UserOutput2 = 1343619079,
        UserOutput3 = 1343619080,
        UserOutput4 = 1343619081,
        UserOutput5 = 1343619082,
        UserOutput6 = 1343619083,
        UserOutput7 = 1343619084,
        UserOutput8 = 1343619085,
    }

    public enum LvTriggerActivation : uint
    {
        AnyEdge = 1342832642,
        FallingEdge = 1342832641,
        LevelHigh = 1342832643,
        LevelLow = 1342832644,
        RisingEdge = 1342832640,
    }

    public enum LvTriggerCaching : uint
    {
        Cache = 1342898176,
        Drop = 1342898177,
    }

    public enum LvTriggerMode : uint
    {
        Off = 1342701568,
        On = 1342701569,
    }

    public enum LvTriggerSelector : uint
    {
        FrameBurstStart = 1342636033,
        FrameStart = 1342636032,
        LineStart = 1342636034,
        VirtualFrameActive = 1342636035,
    }

    /// <summary>
    /// Line1 to Line8 are consecutive from 1342767104, and Line17 comes next at 1342767112.
    /// Software, the actions, Quad, the counters, the timers and the user outputs then follow in
    /// that order up to UserOutput8 at 1342767145.
    /// </summary>
    public enum LvTriggerSource : uint
    {
        Action1 = 1342767121,
        Action2 = 1342767122,
        Action3 = 1342767123,
        Action4 = 1342767124,
        Action5 = 1342767125,
        Action6 = 1342767126,
        Action7 = 1342767127,
        Action8 = 1342767128,
        Counter1 = 1342767130,
        Counter2 = 1342767131,
        Counter3 = 1342767132,
        Counter4 = 1342767133,
        Line1 = 1342767104,
        Line2 = 1342767105,
        Line3 = 1342767106,
        Line4 = 1342767107,
        Line5 = 1342767108,
        Line6 = 1342767109,
        Line7 = 1342767110,
        Line8 = 1342767111,
        Line17 = 1342767112,
        Line18 = 1342767113,
        Line19 = 1342767114,
        Line20 = 1342767115,
        Line21 = 1342767116,
        Line22 = 1342767117,
        Line23 = 1342767118,
        Line24 = 1342767119,
        Quad = 1342767129,
        Software = 1342767120,
        Timer1 = 1342767134,
        Timer2 = 1342767135,
        Timer3 = 1342767136,
        Timer4 = 1342767137,
        UserOutput1 = 1342767138,
        UserOutput2 = 1342767139,
        UserOutput3 = 1342767140,
        UserOutput4 = 1342767141,
        UserOutput5 = 1342767142,
        UserOutput6 = 1342767143,
        UserOutput7 = 1342767144,
        UserOutput8 = 1342767145,
    }

    public enum LvUniBalanceRatioSelector : uint
    {
        Blue = 1346371586,
        Green = 1346371585,
        Red = 1346371584,
    }

    public enum LvUniBalanceWhiteAuto : uint
    {
        Off = 1346437120,
        Once = 1346437121,
    }

    public enum LvUniColorTransformationMode : uint
    {
        Direct = 1347878912,
        Generated = 1347878913,
    }

    public enum LvUniColorTransformationSelector : uint
    {
        RGBtoRGB = 1346502656,
    }

    /// <summary>
    /// GainRC sits at Gain00 + R * 3 + C, which gives a row-major 3 by 3 layout. For example,
    /// Gain12 is 1346568192 + 1 * 3 + 2 = 1346568197.
    /// </summary>
    public enum LvUniColorTransformationValueSelector : uint
    {
        Gain00 = 1346568192,
        Gain01 = 1346568193,
        Gain02 = 1346568194,
        Gain10 = 1346568195,
        Gain11 = 1346568196,
        Gain12 = 1346568197,
        Gain20 = 1346568198,
        Gain21 = 1346568199,
        Gain22 = 1346568200,
    }

    public enum LvUniLUTMode : uint
    {
        Direct = 1347747840,
        Generated = 1347747841,
    }

    public enum LvUniLUTSelector : uint
    {
        Blue = 1347813379,
        Green = 1347813378,
        Luminance = 1347813376,
        Red = 1347813377,
    }

    /// <summary>
    /// HwLut is the only named bit, and None (0) leaves it clear.
    /// </summary>
    [System.Flags]
    public enum LvUniLutFlags : uint
    {
        HwLut = 1,
        None = 0,
    }

    /// <summary>
    /// OnBufferPtrQuery is the lowest value, followed by OnPopFromQueue and then OnExplicitRequest.
    /// </summary>
    public enum LvUniProcessExecution : uint
    {
        OnBufferPtrQuery = 1347158016,
        OnExplicitRequest = 1347158018,
        OnPopFromQueue = 1347158017,
    }

    /// <summary>
    /// HwOnly is the lowest value, then SwOnly, Auto and Off in steps of one.
    /// </summary>
    public enum LvUniProcessMode : uint
    {
        Auto = 1346240514,
        HwOnly = 1346240512,
        Off = 1346240515,
        SwOnly = 1346240513,
    }

    public enum LvUserOutputSelector : uint
    {
        UserOutput1 = 1347092480,
        UserOutput2 = 1347092481,
        UserOutput3 = 1347092482,
        UserOutput4 = 1347092483,
        UserOutput5 = 1347092484,
        UserOutput6 = 1347092485,
        UserOutput7 = 1347092486,
        UserOutput8 = 1347092487,
    }

    /// <summary>
    /// This enum holds the same values as LvUserSetDefaultSelector, and LvUserSetSelector holds the
    /// same values without None. A cast between these three keeps the meaning. None is 1345388549,
    /// above UserSet4, so it sorts last, and Default is the lowest value.
    /// </summary>
    public enum LvUserSetDefault : uint
    {
        Default = 1345388544,
        None = 1345388549,
        UserSet1 = 1345388545,
        UserSet2 = 1345388546,
        UserSet3 = 1345388547,
        UserSet4 = 1345388548,
    }

    public enum LvUserSetDefaultSelector : uint
    {
        Default = 1345388544,
        None = 1345388549,
        UserSet1 = 1345388545,
        UserSet2 = 1345388546,
        UserSet3 = 1345388547,
        UserSet4 = 1345388548,
    }

    public enum LvUserSetSelector : uint
    {
        Default = 1345388544,
        UserSet1 = 1345388545,
        UserSet2 = 1345388546,
        UserSet3 = 1345388547,
        UserSet4 = 1345388548,
    }

    /// <summary>
    /// None is 4294967295, equal to uint.MaxValue with every bit set. A value this large needs the
    /// uint base type because it is above int.MaxValue.
    /// </summary>
    public enum LvipColor : uint
    {
        None = 4294967295,
    }

    /// <summary>
    /// These bits combine with |, and None is 0. For example, BottomUp | DWordAligned is 2 | 4 = 6.
    /// NotDataOwner (2048) lies well above the alignment and Supervised bits.
    /// </summary>
    [System.Flags]
    public enum LvipImgAttr : uint
    {
        BottomUp = 2,
        DWordAligned = 4,
        None = 0,
        NotDataOwner = 2048,
        QWordAligned = 8,
        SSEAligned = 16,
        Supervised = 32,
    }

    /// <summary>
    /// This type is not marked Flags, yet its values are sums. Type8BitBayer is 1114112 + 8, that
    /// is UniBayer plus Type8Bit, and Type10BitBayer16 is 65536 + 10, that is UniBayer16 plus
    /// Type10Bit.
    /// </summary>
    public enum LvipLutType : uint
    {
        Type8Bit = 8,
        Type8BitBayer = 1114120,
        Type10Bit = 10,
        Type10BitBayer = 1114122,
        Type10BitBayer16 = 65546,
        Type12Bit = 12,
        Type12BitBayer = 1114124,
        Type12BitBayer16 = 65548,
        Uni = 0,
        UniBayer = 1114112,
        UniBayer16 = 65536,
    }

    /// <summary>
    /// BmpForceBottomUp and JpegReadHeaderOnly share 32768, and BmpForceTopDown and
    /// JpegConvertToBgr share 16384. A test of either bit cannot tell which name was meant; its
    /// meaning depends on whether a BMP or a JPEG operation reads it.
    /// </summary>
    [System.Flags]
    public enum LvipOption : uint
    {
        BmpForceBottomUp = 32768,
        BmpForceTopDown = 16384,
        JpegConvertToBgr = 16384,
        JpegReadHeaderOnly = 32768,
        None = 0,
        ReallocateDst = 4096,
        TiffConvertTo16Bit = 8192,
        WbCorrectFactors = 1048576,
    }

    /// <summary>
    /// Outline is 65280, the sum of all eight shadow bits from 256 to 32768. So HasFlag(Outline) is
    /// true only when every one of those bits is set. Shadow and ShadowRB share 256, so setting
    /// Shadow also sets ShadowRB.
    /// </summary>
    [System.Flags]
    public enum LvipTextAttr : uint
    {
        Bold = 1,
        Italic = 2,
        None = 0,
        Nonantialiased = 16,
        Outline = 65280,
        Shadow = 256,
        ShadowB = 4096,
        ShadowL = 32768,
        ShadowLB = 1024,
        ShadowLT = 2048,
        ShadowR = 16384,
        ShadowRB = 256,
        ShadowRT = 512,
        ShadowT = 8192,
        Strikeout = 8,
        Underline = 4,
    }
}
