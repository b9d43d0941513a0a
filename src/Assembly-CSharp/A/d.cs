/*
 * Loads one JSON configuration file into a fixed set of typed game settings and exposes each
 * setting in two ways. On the first access to any static member of d, the runtime runs the field
 * initializers (path, serializer, four keyed tables) and then the static constructor. The
 * constructor reads every known key through ReadInt, ReadFloat, ReadBool or ReadStr. Each result
 * goes both into its own readonly field, returned by a parameterless getter, and into the table
 * for its type under the JSON key spelling, which the string-keyed lookup methods at the end
 * consult. Nothing in the class reloads the values afterwards.
 */
using UnityEngine;

namespace A {
/// <summary>
/// Every member is static and every stored setting is readonly. A missing key never stops loading
/// and yields 0, 0f, false or null instead. A bool value that bool.Parse rejects does throw out of
/// type initialization.
/// </summary>
public static class d
{
    /// <summary>
    /// Parameterless getter for the levelInfoPopupUpdateTime setting. It shares its name with
    /// A(Str) further down, which looks an int up by key instead, so the argument list alone
    /// decides which one a call binds to.
    /// </summary>
    public static int A()
    { return d.levelInfoPopupUpdateTime; }

    /// <summary>
    /// Returns the WorkerMAName string, or null when that key was missing from the file. The
    /// overload a(Str) below is unrelated: it returns a float from the float table.
    /// </summary>
    public static ni.utils.str.Str a()
    { return d.workerMAName; }

    /// <summary>
    /// Int getter for boosterVerticalProgressbarTime. The overload B(Str) below returns a bool from
    /// the bool table, so the two differ in return type as well as purpose.
    /// </summary>
    public static int B()
    { return d.boosterVerticalProgressbarTime; }

    /// <summary>
    /// Float getter for CraneSpeed. The overload b(Str) below is the string-table lookup and
    /// returns Str, not float.
    /// </summary>
    public static float b()
    { return d.craneSpeed; }

    /// <summary>
    /// Returns the int read from the NewbieMode3StarsExtraTime key. C(string) below is the general
    /// string-keyed int lookup, which ends in the intValues table.
    /// </summary>
    public static int C()
    { return d.newbieMode3StarsExtraTime; }

    /// <summary>
    /// Float getter for achieveTooltipOffsetY. The one-argument c(string) below looks up any float
    /// key rather than this fixed one.
    /// </summary>
    public static float c()
    { return d.achieveTooltipOffsetY; }

    /// <summary>
    /// Float read from booster_boat_runspeed. D(string) below is the bool lookup and shares only
    /// the name with this getter.
    /// </summary>
    public static float D()
    { return d.boosterBoatRunspeed; }

    /// <summary>
    /// Returns ShopItem11_Coeff, the highest of the twelve float keys ShopItem0_Coeff to
    /// ShopItem11_Coeff, each with its own getter. The overload aih(string) below is the
    /// string-table lookup and returns Str.
    /// </summary>
    public static float aih()
    { return d.shopItem11Coeff; }

    /// <summary>
    /// May return null: ReadStr gives null when chainsawResult is absent or its node has a null
    /// Value, so callers must check before using the Str.
    /// </summary>
    public static ni.utils.str.Str E()
    { return d.chainsawResult; }

    public static float e()
    { return d.shopItem2Coeff; }

    /// <summary>
    /// Int from ShopItemsOnPage. A missing key gives 0 here, not an error, so any caller that
    /// divides by this value or sizes pages with it has to allow for zero.
    /// </summary>
    public static int F()
    { return d.shopItemsOnPage; }

    /// <summary>
    /// Level threshold read as an int from ShopAvailableFromLevel. When the key is missing the
    /// threshold is 0, so a comparison against the current level passes from the start.
    /// </summary>
    public static int f()
    { return d.shopAvailableFromLevel; }

    /// <summary>
    /// One of seven helicopter settings (run-engine time, landing distance, altitude, take-off
    /// time, speed, landing time, stop-engine time). All seven are read with ReadFloat and default
    /// to 0f when absent.
    /// </summary>
    public static float G()
    { return d.helicopterRunEngineTime; }

    /// <summary>
    /// Costs and results for the chainsaw, lightning trap, water canon and dosimeter are kept as
    /// raw Str text. This class does no numeric parsing of them, and each may be null when its key
    /// is missing.
    /// </summary>
    public static ni.utils.str.Str g()
    { return d.lightningtrapCost; }

    public static float H()
    { return d.shopItem7Coeff; }

    public static int h()
    { return d.timeToShowAchieveFoundPopup; }

    public static int I()
    { return d.boosterWorkerAddTime; }

    /// <summary>
    /// Reads living_area. This snake_case family (place_audience, stage_fame, temple_zeus,
    /// protective_column1 and 2, book_ancestors, rising_stairs, heras_garden, idol_zeus,
    /// fire_eternity, idol_power) is read entirely as ints, so a string lookup must use the
    /// underscore spelling.
    /// </summary>
    public static int i()
    { return d.livingArea; }

    /// <summary>
    /// The only bool setting in the class. ShowLevelGuides is the single key read with ReadBool and
    /// the only key the static constructor passes to boolValues.
    /// </summary>
    public static bool J()
    { return d.showLevelGuides; }

    public static ni.utils.str.Str j()
    { return d.watercanonResult; }

    public static int K()
    { return d.placeAudience; }

    public static int k()
    { return d.boosterWorkerAdd; }

    public static int L()
    { return d.stageFame; }

    public static ni.utils.str.Str l()
    { return d.chainsawCost; }

    public static ni.utils.str.Str M()
    { return d.lightningtrapResult; }

    public static float m()
    { return d.helicopterLandingDistance; }

    /// <summary>
    /// Int from ShopNumberOfTabs, 0 when the key is missing, in which case a caller would see no
    /// tabs.
    /// </summary>
    public static int N()
    { return d.shopNumberOfTabs; }

    public static float n()
    { return d.shopItem0Coeff; }

    /// <summary>
    /// Booster durations are all ints: boosterRunspeedTime, boosterWorkerAddTime, boosterStoneTime,
    /// boosterWoodTime, boosterGatherTime and the rest. The matching speed multipliers are floats,
    /// apart from booster_helicopter_runspeed.
    /// </summary>
    public static int O()
    { return d.boosterRunspeedTime; }

    public static float o()
    { return d.boosterWorkerJobspeed; }

    /// <summary>
    /// Every key ending in Speed is read as a float with 0f as the missing-key default. A missing
    /// entry therefore yields a speed of zero rather than an error.
    /// </summary>
    public static float P()
    { return d.kangarooSpeed; }

    public static float p()
    { return d.shopItem5Coeff; }

    /// <summary>
    /// One of thirteen numbered int keys, biographyGroups1 to biographyGroups13. The
    /// biographyFriends and biographyFollowers families use the same 1 to 13 numbering, and each
    /// value has its own getter.
    /// </summary>
    public static int Q()
    { return d.biographyGroups5; }

    public static int q()
    { return d.levelCompletedEventDelay; }

    public static float R()
    { return d.planeSpeed; }

    public static int r()
    { return d.templeZeus; }

    public static int S()
    { return d.boosterWorkerRunspeedTime; }

    public static float s()
    { return d.bearSpeed; }

    public static float T()
    { return d.catSpeed; }

    public static float t()
    { return d.goodDogSpeed; }

    /// <summary>
    /// Icon keys follow the pattern biographyAchieveIconP_N, with P from 0 to 2 and N from 1 to 13.
    /// That makes thirty-nine Str settings, each with its own getter, and any of them is null when
    /// its key is absent.
    /// </summary>
    public static ni.utils.str.Str U()
    { return d.biographyAchieveIcon1_7; }

    /// <summary>
    /// Str paired by name with the int from aJ() (boosterStoneAmuletIncValue). The wood amulet has
    /// the same pair in BU() and ah().
    /// </summary>
    public static ni.utils.str.Str u()
    { return d.boosterStoneAmuletVariable; }

    public static ni.utils.str.Str V()
    { return d.biographyAchieveIcon1_6; }

    public static float v()
    { return d.boosterJobspeed; }

    public static ni.utils.str.Str W()
    { return d.biographyAchieveIcon1_5; }

    public static float w()
    { return d.helicopterAltitude; }

    public static ni.utils.str.Str X()
    { return d.biographyAchieveIcon1_4; }

    public static float x()
    { return d.boosterBoatJobspeed; }

    public static int Y()
    { return d.protectiveColumn2; }

    public static int y()
    { return d.biographyGroups6; }

    public static ni.utils.str.Str Z()
    { return d.biographyAchieveIcon1_3; }

    public static ni.utils.str.Str z()
    { return d.watercanonCost; }

    public static float aA()
    { return d.pandaSpeed; }

    public static ni.utils.str.Str aa()
    { return d.biographyAchieveIcon1_2; }

    public static float aB()
    { return d.boosterRunspeed; }

    /// <summary>
    /// fbiFile1AllowedFromLevel to fbiFile7AllowedFromLevel are seven separate int keys. In
    /// file-number order they are reached through aF, ar, Bu, ab, aq, aG and BB, alongside the
    /// fbiFilesMinIndex and fbiFilesMaxIndex values from aL() and aT().
    /// </summary>
    public static int ab()
    { return d.fbiFile4AllowedFromLevel; }

    public static ni.utils.str.Str aC()
    { return d.biographyAchieveIcon1_1; }

    public static float ac()
    { return d.characterSpeed; }

    public static int aD()
    { return d.protectiveColumn1; }

    public static float ad()
    { return d.boatSpeed; }

    public static float aE()
    { return d.helicopterTakeOffTime; }

    public static float ae()
    { return d.dogSpeed; }

    public static int aF()
    { return d.fbiFile1AllowedFromLevel; }

    public static int af()
    { return d.biographyGroups7; }

    public static int aG()
    { return d.fbiFile6AllowedFromLevel; }

    public static int ag()
    { return d.bookAncestors; }

    public static float aH()
    { return d.shopItem6Coeff; }

    public static int ah()
    { return d.boosterWoodAmuletIncValue; }

    public static float aI()
    { return d.medicSpeed; }

    public static float ai()
    { return d.shopItem9Coeff; }

    public static int aJ()
    { return d.boosterStoneAmuletIncValue; }

    public static int aj()
    { return d.risingStairs; }

    public static int aK()
    { return d.timeoutBuildingIncome; }

    public static int ak()
    { return d.biographyGroups3; }

    /// <summary>
    /// The class stores whatever ints the file holds and does not compare this value with aT(). A
    /// minimum above the maximum is passed through unchanged, and either one is 0 when missing.
    /// </summary>
    public static int aL()
    { return d.fbiFilesMinIndex; }

    /// <summary>
    /// Float offset for the level info popup. The map info popup offset from bb() is read as an int
    /// instead, so the two are not interchangeable without a conversion.
    /// </summary>
    public static float al()
    { return d.levelInfoPopupOffsetY; }

    public static int aM()
    { return d.herasGarden; }

    public static float am()
    { return d.workerSpeed; }

    public static float aN()
    { return d.shopItem4Coeff; }

    public static float an()
    { return d.boosterHelicopterJobspeed; }

    /// <summary>
    /// Show and hide timeouts come in int pairs: Bm and Bz for the level info popup, bC and aO for
    /// the map info popup, Br and BF for the menu button info popup. Each is 0 when absent.
    /// </summary>
    public static int aO()
    { return d.mapInfoPopupHideTimeout; }

    public static int ao()
    { return d.boosterWorkerJobspeedTime; }

    public static float aP()
    { return d.boosterProductionspeed; }

    public static int ap()
    { return d.maxWorkerIconsToShow; }

    public static float aQ()
    { return d.agentSpeed; }

    public static int aq()
    { return d.fbiFile5AllowedFromLevel; }

    public static int aR()
    { return d.idolZeus; }

    public static int ar()
    { return d.fbiFile2AllowedFromLevel; }

    public static int aS()
    { return d.evidenceAvailableFromLevel; }

    /// <summary>
    /// The @ prefix lets the C# keyword as serve as a method name. Callers must also write d.@as()
    /// to call it.
    /// </summary>
    public static float @as()
    { return d.boosterVehicleJobspeed; }

    public static int aT()
    { return d.fbiFilesMaxIndex; }

    public static ni.utils.str.Str at()
    { return d.biographyAchieveIcon0_6; }

    public static ni.utils.str.Str aU()
    { return d.biographyAchieveIcon0_7; }

    public static float au()
    { return d.helicopterSpeed; }

    public static ni.utils.str.Str aV()
    { return d.biographyAchieveIcon0_4; }

    public static ni.utils.str.Str av()
    { return d.biographyAchieveIcon0_5; }

    public static int aW()
    { return d.criminalTagsAmount; }

    public static ni.utils.str.Str aw()
    { return d.biographyAchieveIcon0_2; }

    public static ni.utils.str.Str aX()
    { return d.biographyAchieveIcon0_3; }

    public static int ax()
    { return d.biographyFriends1; }

    /// <summary>
    /// Lower bound from personBiographyMinIndex. The upper bound comes from az(), and neither is
    /// validated here.
    /// </summary>
    public static int aY()
    { return d.personBiographyMinIndex; }

    /// <summary>
    /// Unlike the other booster run speeds, booster_helicopter_runspeed is read with ReadInt. It
    /// returns int, and any fractional part in the file is handled by the int TryParse, not kept.
    /// </summary>
    public static int ay()
    { return d.boosterHelicopterRunspeed; }

    public static int aZ()
    { return d.biographyFriends2; }

    public static int az()
    { return d.personBiographyMaxIndex; }

    public static int BA()
    { return d.biographyFriends3; }

    public static ni.utils.str.Str Ba()
    { return d.biographyAchieveIcon0_1; }

    public static int BB()
    { return d.fbiFile7AllowedFromLevel; }

    public static int Bb()
    { return d.biographyFriends4; }

    public static int BC()
    { return d.boosterProduceTime; }

    public static float Bc()
    { return d.shopItem8Coeff; }

    public static int BD()
    { return d.biographyFriends5; }

    public static int Bd()
    { return d.buyWorkerTime; }

    public static int BE()
    { return d.evidencesAmount; }

    public static int Be()
    { return d.biographyFriends6; }

    public static int BF()
    { return d.menuButtonInfoPopupHideTimeout; }

    public static int Bf()
    { return d.biographyFriends7; }

    public static float BG()
    { return d.bulldozerSpeed; }

    public static ni.utils.str.Str Bg()
    { return d.dosimeterResult; }

    public static int BH()
    { return d.boosterInfoPopupLifetime; }

    public static int Bh()
    { return d.biographyGroups2; }

    public static int BI()
    { return d.boosterStoneTime; }

    public static int Bi()
    { return d.idolPower; }

    public static float BJ()
    { return d.trainSpeed; }

    public static ni.utils.str.Str Bj()
    { return d.chainsawTargetRoles; }

    public static int BK()
    { return d.biographyGroups4; }

    public static float Bk()
    { return d.policemanSpeed; }

    public static ni.utils.str.Str BL()
    { return d.dosimeterCost; }

    public static int Bl()
    { return d.biographyFollowers2; }

    public static float BM()
    { return d.liftCabineSpeed; }

    public static int Bm()
    { return d.levelInfoPopupShowTimeout; }

    public static int BN()
    { return d.biographyFollowers3; }

    public static int Bn()
    { return d.boosterGatherTime; }

    public static float BO()
    { return d.shopItem3Coeff; }

    public static float Bo()
    { return d.helicopterLandingTime; }

    public static int BP()
    { return d.biographyGroups1; }

    public static float Bp()
    { return d.firemanSpeed; }

    public static int BQ()
    { return d.boosterWoodTime; }

    public static int Bq()
    { return d.biographyFollowers1; }

    public static int BR()
    { return d.biographyFollowers6; }

    public static int Br()
    { return d.menuButtonInfoPopupShowTimeout; }

    public static int BS()
    { return d.biographyFollowers7; }

    public static int Bs()
    { return d.boosterProductionspeedTime; }

    public static float BT()
    { return d.boosterVehicleRunspeed; }

    public static int Bt()
    { return d.biographyFollowers4; }

    public static ni.utils.str.Str BU()
    { return d.boosterWoodAmuletVariable; }

    public static int Bu()
    { return d.fbiFile3AllowedFromLevel; }

    public static int BV()
    { return d.biographyFollowers5; }

    public static float Bv()
    { return d.shopItem1Coeff; }

    public static float BW()
    { return d.boosterWorkerRunspeed; }

    public static float Bw()
    { return d.helicopterStopEngineTime; }

    /// <summary>
    /// Int from boostersCount. It is 0 when missing, and it is stored as a plain value rather than
    /// derived from the booster keys this class loads.
    /// </summary>
    public static int BX()
    { return d.boostersCount; }

    public static int Bx()
    { return d.boosterJobspeedTime; }

    public static ni.utils.str.Str BY()
    { return d.biographyAchieveIcon2_4; }

    public static ni.utils.str.Str By()
    { return d.biographyAchieveIcon2_5; }

    public static ni.utils.str.Str BZ()
    { return d.biographyAchieveIcon2_6; }

    public static int Bz()
    { return d.levelInfoPopupHideTimeout; }

    public static ni.utils.str.Str bA()
    { return d.biographyAchieveIcon2_7; }

    public static int ba()
    { return d.fireEternity; }

    public static int bB()
    { return d.workerIdleTimeAfterJob; }

    /// <summary>
    /// Returns the map info popup Y offset as an int, in contrast to the float offsets from al()
    /// and c().
    /// </summary>
    public static int bb()
    { return d.mapInfoPopupOffsetY; }

    public static int bC()
    { return d.mapInfoPopupShowTimeout; }

    /// <summary>
    /// The JSON key named comment is loaded like any other setting. It is exposed through this
    /// getter and through strValues under the key "comment".
    /// </summary>
    public static ni.utils.str.Str bc()
    { return d.comment; }

    public static ni.utils.str.Str bD()
    { return d.biographyAchieveIcon2_1; }

    public static float bd()
    { return d.shopItem10Coeff; }

    public static ni.utils.str.Str bE()
    { return d.biographyAchieveIcon2_2; }

    public static ni.utils.str.Str be()
    { return d.biographyAchieveIcon2_3; }

    /// <summary>
    /// From index 8 onward, each index's Friends, Followers and Groups getters and its three icon
    /// getters sit together in a group of six, ending with index 13 at bw().
    /// </summary>
    public static int bF()
    { return d.biographyFriends8; }

    public static int bf()
    { return d.biographyFollowers8; }

    public static int bG()
    { return d.biographyGroups8; }

    public static ni.utils.str.Str bg()
    { return d.biographyAchieveIcon0_8; }

    public static ni.utils.str.Str bH()
    { return d.biographyAchieveIcon1_8; }

    public static ni.utils.str.Str bh()
    { return d.biographyAchieveIcon2_8; }

    public static int bI()
    { return d.biographyFriends9; }

    public static int bi()
    { return d.biographyFollowers9; }

    public static int bJ()
    { return d.biographyGroups9; }

    public static ni.utils.str.Str bj()
    { return d.biographyAchieveIcon0_9; }

    public static ni.utils.str.Str bK()
    { return d.biographyAchieveIcon1_9; }

    public static ni.utils.str.Str bk()
    { return d.biographyAchieveIcon2_9; }

    public static int bL()
    { return d.biographyFriends10; }

    public static int bl()
    { return d.biographyFollowers10; }

    public static int bM()
    { return d.biographyGroups10; }

    public static ni.utils.str.Str bm()
    { return d.biographyAchieveIcon0_10; }

    public static ni.utils.str.Str bN()
    { return d.biographyAchieveIcon1_10; }

    public static ni.utils.str.Str bn()
    { return d.biographyAchieveIcon2_10; }

    public static int bO()
    { return d.biographyFriends11; }

    public static int bo()
    { return d.biographyFollowers11; }

    public static int bP()
    { return d.biographyGroups11; }

    public static ni.utils.str.Str bp()
    { return d.biographyAchieveIcon0_11; }

    public static ni.utils.str.Str bQ()
    { return d.biographyAchieveIcon1_11; }

    public static ni.utils.str.Str bq()
    { return d.biographyAchieveIcon2_11; }

    public static int bR()
    { return d.biographyFriends12; }

    public static int br()
    { return d.biographyFollowers12; }

    public static int bS()
    { return d.biographyGroups12; }

    public static ni.utils.str.Str bs()
    { return d.biographyAchieveIcon0_12; }

    public static ni.utils.str.Str bT()
    { return d.biographyAchieveIcon1_12; }

    public static ni.utils.str.Str bt()
    { return d.biographyAchieveIcon2_12; }

    public static int bU()
    { return d.biographyFriends13; }

    public static int bu()
    { return d.biographyFollowers13; }

    public static int bV()
    { return d.biographyGroups13; }

    public static ni.utils.str.Str bv()
    { return d.biographyAchieveIcon0_13; }

    public static ni.utils.str.Str bW()
    { return d.biographyAchieveIcon1_13; }

    /// <summary>
    /// Last of the parameterless getters. Each getter returns its readonly field directly and never
    /// consults the keyed tables.
    /// </summary>
    public static ni.utils.str.Str bw()
    { return d.biographyAchieveIcon2_13; }

    /// <summary>
    /// Static field initializers run in textual order. This must stay above serializer, which reads
    /// it; placed below, serializer would see null. The path has no extension and is passed
    /// unchanged to createFromTextFile.
    /// </summary>
    private static readonly ni.utils.str.Str configPath = ni.utils.str.Str.create("Config/appConfig");

    /// <summary>
    /// Created once during type initialization, before the static constructor body, and shared by
    /// all four Read helpers, which ask it for one node per key. The file is read only here, so
    /// later edits to it do not reach this class.
    /// </summary>
    private static readonly ni.serialization.JsonSerializer serializer = ni.serialization.JsonSerializer.createFromTextFile(d.configPath, true);

    /// <summary>
    /// Keyed tables that the static constructor fills under each JSON key. Each key goes into
    /// exactly one of them, chosen by the Read helper that parsed it, so a lookup must use the
    /// method for the key's type.
    /// </summary>
    private static readonly global::C.I<ni.utils.str.Str, int> intValues = new global::C.I<ni.utils.str.Str, int>();

    private static readonly global::C.I<ni.utils.str.Str, float> floatValues = new global::C.I<ni.utils.str.Str, float>();

    private static readonly global::C.I<ni.utils.str.Str, bool> boolValues = new global::C.I<ni.utils.str.Str, bool>();

    /// <summary>
    /// Entries here can be null, because ReadStr's null result for a missing key is passed to
    /// strValues.a as it is.
    /// </summary>
    private static readonly global::C.I<ni.utils.str.Str, ni.utils.str.Str> strValues = new global::C.I<ni.utils.str.Str, ni.utils.str.Str>();

    /// <summary>
    /// Readonly statics may be assigned only in initializers or the static constructor. Each of
    /// these is assigned once in the static constructor, and its getter above returns it directly.
    /// </summary>
    private static readonly int levelInfoPopupUpdateTime;

    private static readonly ni.utils.str.Str workerMAName;

    private static readonly int boosterVerticalProgressbarTime;

    private static readonly float craneSpeed;

    private static readonly int newbieMode3StarsExtraTime;

    private static readonly float achieveTooltipOffsetY;

    private static readonly float boosterBoatRunspeed;

    private static readonly float shopItem11Coeff;

    private static readonly ni.utils.str.Str chainsawResult;

    private static readonly float shopItem2Coeff;

    private static readonly int shopItemsOnPage;

    private static readonly int shopAvailableFromLevel;

    private static readonly float helicopterRunEngineTime;

    private static readonly ni.utils.str.Str lightningtrapCost;

    private static readonly float shopItem7Coeff;

    private static readonly int timeToShowAchieveFoundPopup;

    private static readonly int boosterWorkerAddTime;

    /// <summary>
    /// Field names are camelCase, but several JSON keys are spelled differently (living_area here).
    /// String lookups must pass the key spelling used in the static constructor, not the field
    /// name.
    /// </summary>
    private static readonly int livingArea;

    private static readonly bool showLevelGuides;

    private static readonly ni.utils.str.Str watercanonResult;

    private static readonly int placeAudience;

    private static readonly int boosterWorkerAdd;

    private static readonly int stageFame;

    private static readonly ni.utils.str.Str chainsawCost;

    private static readonly ni.utils.str.Str lightningtrapResult;

    private static readonly float helicopterLandingDistance;

    private static readonly int shopNumberOfTabs;

    private static readonly float shopItem0Coeff;

    private static readonly int boosterRunspeedTime;

    private static readonly float boosterWorkerJobspeed;

    private static readonly float kangarooSpeed;

    private static readonly float shopItem5Coeff;

    private static readonly int biographyGroups5;

    private static readonly int levelCompletedEventDelay;

    private static readonly float planeSpeed;

    private static readonly int templeZeus;

    private static readonly int boosterWorkerRunspeedTime;

    private static readonly float bearSpeed;

    private static readonly float catSpeed;

    private static readonly float goodDogSpeed;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_7;

    private static readonly ni.utils.str.Str boosterStoneAmuletVariable;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_6;

    private static readonly float boosterJobspeed;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_5;

    private static readonly float helicopterAltitude;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_4;

    private static readonly float boosterBoatJobspeed;

    private static readonly int protectiveColumn2;

    private static readonly int biographyGroups6;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_3;

    private static readonly ni.utils.str.Str watercanonCost;

    private static readonly float pandaSpeed;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_2;

    private static readonly float boosterRunspeed;

    private static readonly int fbiFile4AllowedFromLevel;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_1;

    private static readonly float characterSpeed;

    private static readonly int protectiveColumn1;

    private static readonly float boatSpeed;

    private static readonly float helicopterTakeOffTime;

    private static readonly float dogSpeed;

    private static readonly int fbiFile1AllowedFromLevel;

    private static readonly int biographyGroups7;

    private static readonly int fbiFile6AllowedFromLevel;

    private static readonly int bookAncestors;

    private static readonly float shopItem6Coeff;

    private static readonly int boosterWoodAmuletIncValue;

    private static readonly float medicSpeed;

    private static readonly float shopItem9Coeff;

    private static readonly int boosterStoneAmuletIncValue;

    private static readonly int risingStairs;

    private static readonly int timeoutBuildingIncome;

    private static readonly int biographyGroups3;

    private static readonly int fbiFilesMinIndex;

    private static readonly float levelInfoPopupOffsetY;

    private static readonly int herasGarden;

    private static readonly float workerSpeed;

    private static readonly float shopItem4Coeff;

    private static readonly float boosterHelicopterJobspeed;

    private static readonly int mapInfoPopupHideTimeout;

    private static readonly int boosterWorkerJobspeedTime;

    private static readonly float boosterProductionspeed;

    private static readonly int maxWorkerIconsToShow;

    private static readonly float agentSpeed;

    private static readonly int fbiFile5AllowedFromLevel;

    private static readonly int idolZeus;

    private static readonly int fbiFile2AllowedFromLevel;

    private static readonly int evidenceAvailableFromLevel;

    private static readonly float boosterVehicleJobspeed;

    private static readonly int fbiFilesMaxIndex;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_6;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_7;

    private static readonly float helicopterSpeed;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_4;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_5;

    private static readonly int criminalTagsAmount;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_2;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_3;

    private static readonly int biographyFriends1;

    private static readonly int personBiographyMinIndex;

    /// <summary>
    /// Declared int because it is filled by ReadInt, unlike the float booster run speed fields
    /// around it.
    /// </summary>
    private static readonly int boosterHelicopterRunspeed;

    private static readonly int biographyFriends2;

    private static readonly int personBiographyMaxIndex;

    private static readonly int biographyFriends3;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_1;

    private static readonly int fbiFile7AllowedFromLevel;

    private static readonly int biographyFriends4;

    private static readonly int boosterProduceTime;

    private static readonly float shopItem8Coeff;

    private static readonly int biographyFriends5;

    private static readonly int buyWorkerTime;

    private static readonly int evidencesAmount;

    private static readonly int biographyFriends6;

    private static readonly int menuButtonInfoPopupHideTimeout;

    private static readonly int biographyFriends7;

    private static readonly float bulldozerSpeed;

    private static readonly ni.utils.str.Str dosimeterResult;

    private static readonly int boosterInfoPopupLifetime;

    private static readonly int biographyGroups2;

    private static readonly int boosterStoneTime;

    private static readonly int idolPower;

    private static readonly float trainSpeed;

    private static readonly ni.utils.str.Str chainsawTargetRoles;

    private static readonly int biographyGroups4;

    private static readonly float policemanSpeed;

    private static readonly ni.utils.str.Str dosimeterCost;

    private static readonly int biographyFollowers2;

    private static readonly float liftCabineSpeed;

    private static readonly int levelInfoPopupShowTimeout;

    private static readonly int biographyFollowers3;

    private static readonly int boosterGatherTime;

    private static readonly float shopItem3Coeff;

    private static readonly float helicopterLandingTime;

    private static readonly int biographyGroups1;

    private static readonly float firemanSpeed;

    private static readonly int boosterWoodTime;

    private static readonly int biographyFollowers1;

    private static readonly int biographyFollowers6;

    private static readonly int menuButtonInfoPopupShowTimeout;

    private static readonly int biographyFollowers7;

    private static readonly int boosterProductionspeedTime;

    private static readonly float boosterVehicleRunspeed;

    private static readonly int biographyFollowers4;

    private static readonly ni.utils.str.Str boosterWoodAmuletVariable;

    private static readonly int fbiFile3AllowedFromLevel;

    private static readonly int biographyFollowers5;

    private static readonly float shopItem1Coeff;

    private static readonly float boosterWorkerRunspeed;

    private static readonly float helicopterStopEngineTime;

    private static readonly int boostersCount;

    private static readonly int boosterJobspeedTime;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_4;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_5;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_6;

    private static readonly int levelInfoPopupHideTimeout;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_7;

    private static readonly int fireEternity;

    private static readonly int workerIdleTimeAfterJob;

    private static readonly int mapInfoPopupOffsetY;

    private static readonly int mapInfoPopupShowTimeout;

    /// <summary>
    /// Holds whatever text the file has under the key comment, or null when that key is missing.
    /// </summary>
    private static readonly ni.utils.str.Str comment;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_1;

    private static readonly float shopItem10Coeff;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_2;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_3;

    private static readonly int biographyFriends8;

    private static readonly int biographyFollowers8;

    private static readonly int biographyGroups8;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_8;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_8;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_8;

    private static readonly int biographyFriends9;

    private static readonly int biographyFollowers9;

    private static readonly int biographyGroups9;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_9;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_9;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_9;

    private static readonly int biographyFriends10;

    private static readonly int biographyFollowers10;

    private static readonly int biographyGroups10;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_10;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_10;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_10;

    private static readonly int biographyFriends11;

    private static readonly int biographyFollowers11;

    private static readonly int biographyGroups11;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_11;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_11;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_11;

    private static readonly int biographyFriends12;

    private static readonly int biographyFollowers12;

    private static readonly int biographyGroups12;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_12;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_12;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_12;

    private static readonly int biographyFriends13;

    private static readonly int biographyFollowers13;

    private static readonly int biographyGroups13;

    private static readonly ni.utils.str.Str biographyAchieveIcon0_13;

    private static readonly ni.utils.str.Str biographyAchieveIcon1_13;

    private static readonly ni.utils.str.Str biographyAchieveIcon2_13;

    /// <summary>
    /// Runs once, after all field initializers and before the first use of any static member of d.
    /// If any Read call throws, the type fails to initialize, and every later access to d throws
    /// TypeInitializationException.
    /// </summary>
    static d()
    {
        // Each line uses one key string twice: once to read the value and once, wrapped by
        // Str.create, as the table key. The assignment expression yields the stored value, so the
        // field and intValues.a receive the same number. Example: if levelInfoPopupUpdateTime is
        // "500" in the file, both get 500. Renaming a key means changing both strings together.
        d.intValues.a(ni.utils.str.Str.create("levelInfoPopupUpdateTime"), d.levelInfoPopupUpdateTime = d.ReadInt("levelInfoPopupUpdateTime"));
        // The field spelling differs from the key. This value is registered in strValues as
        // "WorkerMAName", the spelling that aih(string) and b(Str) callers must pass.
        d.strValues.a(ni.utils.str.Str.create("WorkerMAName"), d.workerMAName = d.ReadStr("WorkerMAName"));
        d.intValues.a(ni.utils.str.Str.create("boosterVerticalProgressbarTime"), d.boosterVerticalProgressbarTime = d.ReadInt("boosterVerticalProgressbarTime"));
        d.floatValues.a(ni.utils.str.Str.create("CraneSpeed"), d.craneSpeed = d.ReadFloat("CraneSpeed"));
        d.intValues.a(ni.utils.str.Str.create("NewbieMode3StarsExtraTime"), d.newbieMode3StarsExtraTime = d.ReadInt("NewbieMode3StarsExtraTime"));
        d.floatValues.a(ni.utils.str.Str.create("achieveTooltipOffsetY"), d.achieveTooltipOffsetY = d.ReadFloat("achieveTooltipOffsetY"));
        d.floatValues.a(ni.utils.str.Str.create("booster_boat_runspeed"), d.boosterBoatRunspeed = d.ReadFloat("booster_boat_runspeed"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem11_Coeff"), d.shopItem11Coeff = d.ReadFloat("ShopItem11_Coeff"));
        d.strValues.a(ni.utils.str.Str.create("chainsawResult"), d.chainsawResult = d.ReadStr("chainsawResult"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem2_Coeff"), d.shopItem2Coeff = d.ReadFloat("ShopItem2_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("ShopItemsOnPage"), d.shopItemsOnPage = d.ReadInt("ShopItemsOnPage"));
        d.intValues.a(ni.utils.str.Str.create("ShopAvailableFromLevel"), d.shopAvailableFromLevel = d.ReadInt("ShopAvailableFromLevel"));
        d.floatValues.a(ni.utils.str.Str.create("helicopterRunEngineTime"), d.helicopterRunEngineTime = d.ReadFloat("helicopterRunEngineTime"));
        d.strValues.a(ni.utils.str.Str.create("lightningtrapCost"), d.lightningtrapCost = d.ReadStr("lightningtrapCost"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem7_Coeff"), d.shopItem7Coeff = d.ReadFloat("ShopItem7_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("timeToShowAchieveFoundPopup"), d.timeToShowAchieveFoundPopup = d.ReadInt("timeToShowAchieveFoundPopup"));
        d.intValues.a(ni.utils.str.Str.create("boosterWorkerAddTime"), d.boosterWorkerAddTime = d.ReadInt("boosterWorkerAddTime"));
        d.intValues.a(ni.utils.str.Str.create("living_area"), d.livingArea = d.ReadInt("living_area"));
        // The single ReadBool call. It is the one read here that checks its parse: ReadInt and
        // ReadFloat ignore TryParse's result, while bool.Parse throws on text other than true or
        // false.
        d.boolValues.a(ni.utils.str.Str.create("ShowLevelGuides"), d.showLevelGuides = d.ReadBool("ShowLevelGuides"));
        d.strValues.a(ni.utils.str.Str.create("watercanonResult"), d.watercanonResult = d.ReadStr("watercanonResult"));
        d.intValues.a(ni.utils.str.Str.create("place_audience"), d.placeAudience = d.ReadInt("place_audience"));
        d.intValues.a(ni.utils.str.Str.create("booster_worker_add"), d.boosterWorkerAdd = d.ReadInt("booster_worker_add"));
        d.intValues.a(ni.utils.str.Str.create("stage_fame"), d.stageFame = d.ReadInt("stage_fame"));
        d.strValues.a(ni.utils.str.Str.create("chainsawCost"), d.chainsawCost = d.ReadStr("chainsawCost"));
        d.strValues.a(ni.utils.str.Str.create("lightningtrapResult"), d.lightningtrapResult = d.ReadStr("lightningtrapResult"));
        d.floatValues.a(ni.utils.str.Str.create("helicopterLandingDistance"), d.helicopterLandingDistance = d.ReadFloat("helicopterLandingDistance"));
        d.intValues.a(ni.utils.str.Str.create("ShopNumberOfTabs"), d.shopNumberOfTabs = d.ReadInt("ShopNumberOfTabs"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem0_Coeff"), d.shopItem0Coeff = d.ReadFloat("ShopItem0_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("boosterRunspeedTime"), d.boosterRunspeedTime = d.ReadInt("boosterRunspeedTime"));
        d.floatValues.a(ni.utils.str.Str.create("booster_worker_jobspeed"), d.boosterWorkerJobspeed = d.ReadFloat("booster_worker_jobspeed"));
        d.floatValues.a(ni.utils.str.Str.create("KangarooSpeed"), d.kangarooSpeed = d.ReadFloat("KangarooSpeed"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem5_Coeff"), d.shopItem5Coeff = d.ReadFloat("ShopItem5_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups5"), d.biographyGroups5 = d.ReadInt("biographyGroups5"));
        d.intValues.a(ni.utils.str.Str.create("LevelCompletedEventDelay"), d.levelCompletedEventDelay = d.ReadInt("LevelCompletedEventDelay"));
        d.floatValues.a(ni.utils.str.Str.create("PlaneSpeed"), d.planeSpeed = d.ReadFloat("PlaneSpeed"));
        d.intValues.a(ni.utils.str.Str.create("temple_zeus"), d.templeZeus = d.ReadInt("temple_zeus"));
        d.intValues.a(ni.utils.str.Str.create("boosterWorkerRunspeedTime"), d.boosterWorkerRunspeedTime = d.ReadInt("boosterWorkerRunspeedTime"));
        d.floatValues.a(ni.utils.str.Str.create("BearSpeed"), d.bearSpeed = d.ReadFloat("BearSpeed"));
        d.floatValues.a(ni.utils.str.Str.create("CatSpeed"), d.catSpeed = d.ReadFloat("CatSpeed"));
        d.floatValues.a(ni.utils.str.Str.create("GoodDogSpeed"), d.goodDogSpeed = d.ReadFloat("GoodDogSpeed"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_7"), d.biographyAchieveIcon1_7 = d.ReadStr("biographyAchieveIcon1_7"));
        d.strValues.a(ni.utils.str.Str.create("boosterStoneAmuletVariable"), d.boosterStoneAmuletVariable = d.ReadStr("boosterStoneAmuletVariable"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_6"), d.biographyAchieveIcon1_6 = d.ReadStr("biographyAchieveIcon1_6"));
        d.floatValues.a(ni.utils.str.Str.create("booster_jobspeed"), d.boosterJobspeed = d.ReadFloat("booster_jobspeed"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_5"), d.biographyAchieveIcon1_5 = d.ReadStr("biographyAchieveIcon1_5"));
        d.floatValues.a(ni.utils.str.Str.create("helicopterAltitude"), d.helicopterAltitude = d.ReadFloat("helicopterAltitude"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_4"), d.biographyAchieveIcon1_4 = d.ReadStr("biographyAchieveIcon1_4"));
        d.floatValues.a(ni.utils.str.Str.create("booster_boat_jobspeed"), d.boosterBoatJobspeed = d.ReadFloat("booster_boat_jobspeed"));
        d.intValues.a(ni.utils.str.Str.create("protective_column2"), d.protectiveColumn2 = d.ReadInt("protective_column2"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups6"), d.biographyGroups6 = d.ReadInt("biographyGroups6"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_3"), d.biographyAchieveIcon1_3 = d.ReadStr("biographyAchieveIcon1_3"));
        d.strValues.a(ni.utils.str.Str.create("watercanonCost"), d.watercanonCost = d.ReadStr("watercanonCost"));
        d.floatValues.a(ni.utils.str.Str.create("PandaSpeed"), d.pandaSpeed = d.ReadFloat("PandaSpeed"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_2"), d.biographyAchieveIcon1_2 = d.ReadStr("biographyAchieveIcon1_2"));
        d.floatValues.a(ni.utils.str.Str.create("booster_runspeed"), d.boosterRunspeed = d.ReadFloat("booster_runspeed"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile4AllowedFromLevel"), d.fbiFile4AllowedFromLevel = d.ReadInt("fbiFile4AllowedFromLevel"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_1"), d.biographyAchieveIcon1_1 = d.ReadStr("biographyAchieveIcon1_1"));
        d.floatValues.a(ni.utils.str.Str.create("CharacterSpeed"), d.characterSpeed = d.ReadFloat("CharacterSpeed"));
        d.intValues.a(ni.utils.str.Str.create("protective_column1"), d.protectiveColumn1 = d.ReadInt("protective_column1"));
        d.floatValues.a(ni.utils.str.Str.create("BoatSpeed"), d.boatSpeed = d.ReadFloat("BoatSpeed"));
        d.floatValues.a(ni.utils.str.Str.create("helicopterTakeOffTime"), d.helicopterTakeOffTime = d.ReadFloat("helicopterTakeOffTime"));
        d.floatValues.a(ni.utils.str.Str.create("DogSpeed"), d.dogSpeed = d.ReadFloat("DogSpeed"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile1AllowedFromLevel"), d.fbiFile1AllowedFromLevel = d.ReadInt("fbiFile1AllowedFromLevel"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups7"), d.biographyGroups7 = d.ReadInt("biographyGroups7"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile6AllowedFromLevel"), d.fbiFile6AllowedFromLevel = d.ReadInt("fbiFile6AllowedFromLevel"));
        d.intValues.a(ni.utils.str.Str.create("book_ancestors"), d.bookAncestors = d.ReadInt("book_ancestors"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem6_Coeff"), d.shopItem6Coeff = d.ReadFloat("ShopItem6_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("boosterWoodAmuletIncValue"), d.boosterWoodAmuletIncValue = d.ReadInt("boosterWoodAmuletIncValue"));
        d.floatValues.a(ni.utils.str.Str.create("MedicSpeed"), d.medicSpeed = d.ReadFloat("MedicSpeed"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem9_Coeff"), d.shopItem9Coeff = d.ReadFloat("ShopItem9_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("boosterStoneAmuletIncValue"), d.boosterStoneAmuletIncValue = d.ReadInt("boosterStoneAmuletIncValue"));
        d.intValues.a(ni.utils.str.Str.create("rising_stairs"), d.risingStairs = d.ReadInt("rising_stairs"));
        d.intValues.a(ni.utils.str.Str.create("TimeoutBuildingIncome"), d.timeoutBuildingIncome = d.ReadInt("TimeoutBuildingIncome"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups3"), d.biographyGroups3 = d.ReadInt("biographyGroups3"));
        d.intValues.a(ni.utils.str.Str.create("fbiFilesMinIndex"), d.fbiFilesMinIndex = d.ReadInt("fbiFilesMinIndex"));
        d.floatValues.a(ni.utils.str.Str.create("levelInfoPopupOffsetY"), d.levelInfoPopupOffsetY = d.ReadFloat("levelInfoPopupOffsetY"));
        d.intValues.a(ni.utils.str.Str.create("heras_garden"), d.herasGarden = d.ReadInt("heras_garden"));
        d.floatValues.a(ni.utils.str.Str.create("WorkerSpeed"), d.workerSpeed = d.ReadFloat("WorkerSpeed"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem4_Coeff"), d.shopItem4Coeff = d.ReadFloat("ShopItem4_Coeff"));
        d.floatValues.a(ni.utils.str.Str.create("booster_helicopter_jobspeed"), d.boosterHelicopterJobspeed = d.ReadFloat("booster_helicopter_jobspeed"));
        d.intValues.a(ni.utils.str.Str.create("mapInfoPopupHideTimeout"), d.mapInfoPopupHideTimeout = d.ReadInt("mapInfoPopupHideTimeout"));
        d.intValues.a(ni.utils.str.Str.create("boosterWorkerJobspeedTime"), d.boosterWorkerJobspeedTime = d.ReadInt("boosterWorkerJobspeedTime"));
        d.floatValues.a(ni.utils.str.Str.create("booster_productionspeed"), d.boosterProductionspeed = d.ReadFloat("booster_productionspeed"));
        d.intValues.a(ni.utils.str.Str.create("maxWorkerIconsToShow"), d.maxWorkerIconsToShow = d.ReadInt("maxWorkerIconsToShow"));
        d.floatValues.a(ni.utils.str.Str.create("AgentSpeed"), d.agentSpeed = d.ReadFloat("AgentSpeed"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile5AllowedFromLevel"), d.fbiFile5AllowedFromLevel = d.ReadInt("fbiFile5AllowedFromLevel"));
        d.intValues.a(ni.utils.str.Str.create("idol_zeus"), d.idolZeus = d.ReadInt("idol_zeus"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile2AllowedFromLevel"), d.fbiFile2AllowedFromLevel = d.ReadInt("fbiFile2AllowedFromLevel"));
        d.intValues.a(ni.utils.str.Str.create("EvidenceAvailableFromLevel"), d.evidenceAvailableFromLevel = d.ReadInt("EvidenceAvailableFromLevel"));
        d.floatValues.a(ni.utils.str.Str.create("booster_vehicle_jobspeed"), d.boosterVehicleJobspeed = d.ReadFloat("booster_vehicle_jobspeed"));
        d.intValues.a(ni.utils.str.Str.create("fbiFilesMaxIndex"), d.fbiFilesMaxIndex = d.ReadInt("fbiFilesMaxIndex"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_6"), d.biographyAchieveIcon0_6 = d.ReadStr("biographyAchieveIcon0_6"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_7"), d.biographyAchieveIcon0_7 = d.ReadStr("biographyAchieveIcon0_7"));
        d.floatValues.a(ni.utils.str.Str.create("HelicopterSpeed"), d.helicopterSpeed = d.ReadFloat("HelicopterSpeed"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_4"), d.biographyAchieveIcon0_4 = d.ReadStr("biographyAchieveIcon0_4"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_5"), d.biographyAchieveIcon0_5 = d.ReadStr("biographyAchieveIcon0_5"));
        d.intValues.a(ni.utils.str.Str.create("CriminalTagsAmount"), d.criminalTagsAmount = d.ReadInt("CriminalTagsAmount"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_2"), d.biographyAchieveIcon0_2 = d.ReadStr("biographyAchieveIcon0_2"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_3"), d.biographyAchieveIcon0_3 = d.ReadStr("biographyAchieveIcon0_3"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends1"), d.biographyFriends1 = d.ReadInt("biographyFriends1"));
        d.intValues.a(ni.utils.str.Str.create("personBiographyMinIndex"), d.personBiographyMinIndex = d.ReadInt("personBiographyMinIndex"));
        // Read with ReadInt, so booster_helicopter_runspeed lands in intValues, while the other
        // runspeed keys go through ReadFloat into floatValues. A lookup with c(string) searches
        // floatValues, where this key was never put.
        d.intValues.a(ni.utils.str.Str.create("booster_helicopter_runspeed"), d.boosterHelicopterRunspeed = d.ReadInt("booster_helicopter_runspeed"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends2"), d.biographyFriends2 = d.ReadInt("biographyFriends2"));
        d.intValues.a(ni.utils.str.Str.create("personBiographyMaxIndex"), d.personBiographyMaxIndex = d.ReadInt("personBiographyMaxIndex"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends3"), d.biographyFriends3 = d.ReadInt("biographyFriends3"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_1"), d.biographyAchieveIcon0_1 = d.ReadStr("biographyAchieveIcon0_1"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile7AllowedFromLevel"), d.fbiFile7AllowedFromLevel = d.ReadInt("fbiFile7AllowedFromLevel"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends4"), d.biographyFriends4 = d.ReadInt("biographyFriends4"));
        d.intValues.a(ni.utils.str.Str.create("boosterProduceTime"), d.boosterProduceTime = d.ReadInt("boosterProduceTime"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem8_Coeff"), d.shopItem8Coeff = d.ReadFloat("ShopItem8_Coeff"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends5"), d.biographyFriends5 = d.ReadInt("biographyFriends5"));
        d.intValues.a(ni.utils.str.Str.create("buyWorkerTime"), d.buyWorkerTime = d.ReadInt("buyWorkerTime"));
        d.intValues.a(ni.utils.str.Str.create("EvidencesAmount"), d.evidencesAmount = d.ReadInt("EvidencesAmount"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends6"), d.biographyFriends6 = d.ReadInt("biographyFriends6"));
        d.intValues.a(ni.utils.str.Str.create("menuButtonInfoPopupHideTimeout"), d.menuButtonInfoPopupHideTimeout = d.ReadInt("menuButtonInfoPopupHideTimeout"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends7"), d.biographyFriends7 = d.ReadInt("biographyFriends7"));
        d.floatValues.a(ni.utils.str.Str.create("BulldozerSpeed"), d.bulldozerSpeed = d.ReadFloat("BulldozerSpeed"));
        d.strValues.a(ni.utils.str.Str.create("dosimeterResult"), d.dosimeterResult = d.ReadStr("dosimeterResult"));
        d.intValues.a(ni.utils.str.Str.create("boosterInfoPopupLifetime"), d.boosterInfoPopupLifetime = d.ReadInt("boosterInfoPopupLifetime"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups2"), d.biographyGroups2 = d.ReadInt("biographyGroups2"));
        d.intValues.a(ni.utils.str.Str.create("boosterStoneTime"), d.boosterStoneTime = d.ReadInt("boosterStoneTime"));
        d.intValues.a(ni.utils.str.Str.create("idol_power"), d.idolPower = d.ReadInt("idol_power"));
        d.floatValues.a(ni.utils.str.Str.create("TrainSpeed"), d.trainSpeed = d.ReadFloat("TrainSpeed"));
        d.strValues.a(ni.utils.str.Str.create("chainsawTargetRoles"), d.chainsawTargetRoles = d.ReadStr("chainsawTargetRoles"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups4"), d.biographyGroups4 = d.ReadInt("biographyGroups4"));
        d.floatValues.a(ni.utils.str.Str.create("PolicemanSpeed"), d.policemanSpeed = d.ReadFloat("PolicemanSpeed"));
        d.strValues.a(ni.utils.str.Str.create("dosimeterCost"), d.dosimeterCost = d.ReadStr("dosimeterCost"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers2"), d.biographyFollowers2 = d.ReadInt("biographyFollowers2"));
        d.floatValues.a(ni.utils.str.Str.create("LiftCabineSpeed"), d.liftCabineSpeed = d.ReadFloat("LiftCabineSpeed"));
        d.intValues.a(ni.utils.str.Str.create("levelInfoPopupShowTimeout"), d.levelInfoPopupShowTimeout = d.ReadInt("levelInfoPopupShowTimeout"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers3"), d.biographyFollowers3 = d.ReadInt("biographyFollowers3"));
        d.intValues.a(ni.utils.str.Str.create("boosterGatherTime"), d.boosterGatherTime = d.ReadInt("boosterGatherTime"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem3_Coeff"), d.shopItem3Coeff = d.ReadFloat("ShopItem3_Coeff"));
        d.floatValues.a(ni.utils.str.Str.create("helicopterLandingTime"), d.helicopterLandingTime = d.ReadFloat("helicopterLandingTime"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups1"), d.biographyGroups1 = d.ReadInt("biographyGroups1"));
        d.floatValues.a(ni.utils.str.Str.create("FiremanSpeed"), d.firemanSpeed = d.ReadFloat("FiremanSpeed"));
        d.intValues.a(ni.utils.str.Str.create("boosterWoodTime"), d.boosterWoodTime = d.ReadInt("boosterWoodTime"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers1"), d.biographyFollowers1 = d.ReadInt("biographyFollowers1"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers6"), d.biographyFollowers6 = d.ReadInt("biographyFollowers6"));
        d.intValues.a(ni.utils.str.Str.create("menuButtonInfoPopupShowTimeout"), d.menuButtonInfoPopupShowTimeout = d.ReadInt("menuButtonInfoPopupShowTimeout"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers7"), d.biographyFollowers7 = d.ReadInt("biographyFollowers7"));
        d.intValues.a(ni.utils.str.Str.create("boosterProductionspeedTime"), d.boosterProductionspeedTime = d.ReadInt("boosterProductionspeedTime"));
        d.floatValues.a(ni.utils.str.Str.create("booster_vehicle_runspeed"), d.boosterVehicleRunspeed = d.ReadFloat("booster_vehicle_runspeed"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers4"), d.biographyFollowers4 = d.ReadInt("biographyFollowers4"));
        d.strValues.a(ni.utils.str.Str.create("boosterWoodAmuletVariable"), d.boosterWoodAmuletVariable = d.ReadStr("boosterWoodAmuletVariable"));
        d.intValues.a(ni.utils.str.Str.create("fbiFile3AllowedFromLevel"), d.fbiFile3AllowedFromLevel = d.ReadInt("fbiFile3AllowedFromLevel"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers5"), d.biographyFollowers5 = d.ReadInt("biographyFollowers5"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem1_Coeff"), d.shopItem1Coeff = d.ReadFloat("ShopItem1_Coeff"));
        d.floatValues.a(ni.utils.str.Str.create("booster_worker_runspeed"), d.boosterWorkerRunspeed = d.ReadFloat("booster_worker_runspeed"));
        d.floatValues.a(ni.utils.str.Str.create("helicopterStopEngineTime"), d.helicopterStopEngineTime = d.ReadFloat("helicopterStopEngineTime"));
        d.intValues.a(ni.utils.str.Str.create("boostersCount"), d.boostersCount = d.ReadInt("boostersCount"));
        d.intValues.a(ni.utils.str.Str.create("boosterJobspeedTime"), d.boosterJobspeedTime = d.ReadInt("boosterJobspeedTime"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_4"), d.biographyAchieveIcon2_4 = d.ReadStr("biographyAchieveIcon2_4"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_5"), d.biographyAchieveIcon2_5 = d.ReadStr("biographyAchieveIcon2_5"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_6"), d.biographyAchieveIcon2_6 = d.ReadStr("biographyAchieveIcon2_6"));
        d.intValues.a(ni.utils.str.Str.create("levelInfoPopupHideTimeout"), d.levelInfoPopupHideTimeout = d.ReadInt("levelInfoPopupHideTimeout"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_7"), d.biographyAchieveIcon2_7 = d.ReadStr("biographyAchieveIcon2_7"));
        d.intValues.a(ni.utils.str.Str.create("fire_eternity"), d.fireEternity = d.ReadInt("fire_eternity"));
        d.intValues.a(ni.utils.str.Str.create("WorkerIdleTimeAfterJob"), d.workerIdleTimeAfterJob = d.ReadInt("WorkerIdleTimeAfterJob"));
        // An int key. The other offsets, levelInfoPopupOffsetY and achieveTooltipOffsetY, are read
        // as floats above.
        d.intValues.a(ni.utils.str.Str.create("mapInfoPopupOffsetY"), d.mapInfoPopupOffsetY = d.ReadInt("mapInfoPopupOffsetY"));
        d.intValues.a(ni.utils.str.Str.create("mapInfoPopupShowTimeout"), d.mapInfoPopupShowTimeout = d.ReadInt("mapInfoPopupShowTimeout"));
        // The key comment is treated as an ordinary string setting and registered in strValues
        // like the rest.
        d.strValues.a(ni.utils.str.Str.create("comment"), d.comment = d.ReadStr("comment"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_1"), d.biographyAchieveIcon2_1 = d.ReadStr("biographyAchieveIcon2_1"));
        d.floatValues.a(ni.utils.str.Str.create("ShopItem10_Coeff"), d.shopItem10Coeff = d.ReadFloat("ShopItem10_Coeff"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_2"), d.biographyAchieveIcon2_2 = d.ReadStr("biographyAchieveIcon2_2"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_3"), d.biographyAchieveIcon2_3 = d.ReadStr("biographyAchieveIcon2_3"));
        // Indices 8 to 13 are loaded in blocks of six: Friends, Followers, Groups, then the 0, 1
        // and 2 icon variants. Indices 1 to 7 are spread through the lines above, so a new index
        // should follow this block layout.
        d.intValues.a(ni.utils.str.Str.create("biographyFriends8"), d.biographyFriends8 = d.ReadInt("biographyFriends8"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers8"), d.biographyFollowers8 = d.ReadInt("biographyFollowers8"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups8"), d.biographyGroups8 = d.ReadInt("biographyGroups8"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_8"), d.biographyAchieveIcon0_8 = d.ReadStr("biographyAchieveIcon0_8"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_8"), d.biographyAchieveIcon1_8 = d.ReadStr("biographyAchieveIcon1_8"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_8"), d.biographyAchieveIcon2_8 = d.ReadStr("biographyAchieveIcon2_8"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends9"), d.biographyFriends9 = d.ReadInt("biographyFriends9"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers9"), d.biographyFollowers9 = d.ReadInt("biographyFollowers9"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups9"), d.biographyGroups9 = d.ReadInt("biographyGroups9"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_9"), d.biographyAchieveIcon0_9 = d.ReadStr("biographyAchieveIcon0_9"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_9"), d.biographyAchieveIcon1_9 = d.ReadStr("biographyAchieveIcon1_9"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_9"), d.biographyAchieveIcon2_9 = d.ReadStr("biographyAchieveIcon2_9"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends10"), d.biographyFriends10 = d.ReadInt("biographyFriends10"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers10"), d.biographyFollowers10 = d.ReadInt("biographyFollowers10"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups10"), d.biographyGroups10 = d.ReadInt("biographyGroups10"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_10"), d.biographyAchieveIcon0_10 = d.ReadStr("biographyAchieveIcon0_10"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_10"), d.biographyAchieveIcon1_10 = d.ReadStr("biographyAchieveIcon1_10"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_10"), d.biographyAchieveIcon2_10 = d.ReadStr("biographyAchieveIcon2_10"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends11"), d.biographyFriends11 = d.ReadInt("biographyFriends11"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers11"), d.biographyFollowers11 = d.ReadInt("biographyFollowers11"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups11"), d.biographyGroups11 = d.ReadInt("biographyGroups11"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_11"), d.biographyAchieveIcon0_11 = d.ReadStr("biographyAchieveIcon0_11"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_11"), d.biographyAchieveIcon1_11 = d.ReadStr("biographyAchieveIcon1_11"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_11"), d.biographyAchieveIcon2_11 = d.ReadStr("biographyAchieveIcon2_11"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends12"), d.biographyFriends12 = d.ReadInt("biographyFriends12"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers12"), d.biographyFollowers12 = d.ReadInt("biographyFollowers12"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups12"), d.biographyGroups12 = d.ReadInt("biographyGroups12"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_12"), d.biographyAchieveIcon0_12 = d.ReadStr("biographyAchieveIcon0_12"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_12"), d.biographyAchieveIcon1_12 = d.ReadStr("biographyAchieveIcon1_12"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_12"), d.biographyAchieveIcon2_12 = d.ReadStr("biographyAchieveIcon2_12"));
        d.intValues.a(ni.utils.str.Str.create("biographyFriends13"), d.biographyFriends13 = d.ReadInt("biographyFriends13"));
        d.intValues.a(ni.utils.str.Str.create("biographyFollowers13"), d.biographyFollowers13 = d.ReadInt("biographyFollowers13"));
        d.intValues.a(ni.utils.str.Str.create("biographyGroups13"), d.biographyGroups13 = d.ReadInt("biographyGroups13"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon0_13"), d.biographyAchieveIcon0_13 = d.ReadStr("biographyAchieveIcon0_13"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon1_13"), d.biographyAchieveIcon1_13 = d.ReadStr("biographyAchieveIcon1_13"));
        d.strValues.a(ni.utils.str.Str.create("biographyAchieveIcon2_13"), d.biographyAchieveIcon2_13 = d.ReadStr("biographyAchieveIcon2_13"));
    }

    /// <summary>
    /// Reads one key as an int and returns 0 when the node or its Value is null. Example: Value
    /// "45" yields 45, and a missing key yields 0 without any error. Any other text yields whatever
    /// TryParse wrote, because its success flag is not checked.
    /// </summary>
    private static int ReadInt(string key)
    {
        ni.utils.json.JSONNode node = d.serializer.getJSONNode(key);
        // The (object) cast forces a reference comparison that bypasses any == operator JSONNode
        // may define, so only a real null reference takes the early return.
        if ((object) node == null || node.Value == null)
            return 0;

        int value;
        // The success result is discarded. The out parameter makes the callee assign value, which
        // is why value needs no initializer above.
        ni.utils.math.NIMathUtils.TryParse(node.Value, out value);
        return value;
    }

    /// <summary>
    /// Same pattern as ReadInt for floats: null node or Value gives 0f, and otherwise TryParse
    /// fills value. Example: Value "1.5" yields 1.5f. The parse flag is again ignored.
    /// </summary>
    private static float ReadFloat(string key)
    {
        ni.utils.json.JSONNode node = d.serializer.getJSONNode(key);
        if ((object) node == null || node.Value == null)
            return 0f;

        float value;
        ni.utils.math.NIMathUtils.TryParse(node.Value, out value);
        return value;
    }

    /// <summary>
    /// A missing node or Value gives false. Otherwise the text is lower-cased and passed to
    /// bool.Parse, so "True" or "TRUE" give true and "false" gives false. Text such as "1", "yes"
    /// or an empty value throws FormatException, which escapes the static constructor.
    /// </summary>
    private static bool ReadBool(string key)
    {
        ni.utils.json.JSONNode node = d.serializer.getJSONNode(key);
        if ((object) node == null || node.Value == null)
            return false;

        return bool.Parse(node.Value.ToLower());
    }

    /// <summary>
    /// Only a null node or a null Value produces null. Any other text, whatever its content, is
    /// passed to Str.create, and the resulting Str is returned and stored.
    /// </summary>
    private static ni.utils.str.Str ReadStr(string key)
    {
        ni.utils.json.JSONNode node = d.serializer.getJSONNode(key);
        if ((object) node == null || node.Value == null)
            return null;

        return ni.utils.str.Str.create(node.Value);
    }

    /// <summary>
    /// Convenience form of A(Str): wraps the plain string with Str.create and forwards. Example:
    /// C("stage_fame") reaches intValues with the key the static constructor registered, whereas
    /// C("stageFame") uses the field spelling, which was never registered.
    /// </summary>
    public static int C(string key)
    { return d.A(ni.utils.str.Str.create(key)); }

    /// <summary>
    /// Delegates to intValues.B. Only keys read by ReadInt are ever passed to intValues.a, so
    /// float, bool or string keys are not in this table, and the table type decides the result for
    /// them.
    /// </summary>
    public static int A(ni.utils.str.Str key)
    { return d.intValues.B(key); }

    /// <summary>
    /// Float counterpart of C(string): wraps the key and forwards to a(Str). Example:
    /// c("CraneSpeed") resolves to the same value that b() returns.
    /// </summary>
    public static float c(string key)
    { return d.a(ni.utils.str.Str.create(key)); }

    /// <summary>
    /// Consults floatValues only. Keys of other types, such as booster_helicopter_runspeed, were
    /// registered elsewhere and are not found here.
    /// </summary>
    public static float a(ni.utils.str.Str key)
    { return d.floatValues.B(key); }

    /// <summary>
    /// Bool lookup by plain string. Since ShowLevelGuides is the only key put into boolValues,
    /// D("ShowLevelGuides") is the one registered call and matches J().
    /// </summary>
    public static bool D(string key)
    { return d.B(ni.utils.str.Str.create(key)); }

    /// <summary>
    /// Delegates to boolValues.B. The table holds a single registered entry, filled by the static
    /// constructor.
    /// </summary>
    public static bool B(ni.utils.str.Str key)
    { return d.boolValues.B(key); }

    /// <summary>
    /// String lookup by plain string, forwarding to b(Str). The Str stored for a registered key may
    /// itself be null when that key was missing from the file.
    /// </summary>
    public static ni.utils.str.Str aih(string key)
    { return d.b(ni.utils.str.Str.create(key)); }

    /// <summary>
    /// Delegates to strValues.B, which holds the thirty-nine biography icon keys plus the worker,
    /// cost, result, amulet, target-role and comment strings.
    /// </summary>
    public static ni.utils.str.Str b(ni.utils.str.Str key)
    { return d.strValues.B(key); }
}
}
