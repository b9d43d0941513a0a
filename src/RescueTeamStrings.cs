/*
 * Holds the game's fixed names as static readonly Str values, each created once when the class is
 * first initialised, so other code can pass these objects instead of calling Str.create again. All
 * but the last two are plain words whose text matches the field name after str_. The last two
 * break that pattern: one is a resource path and one is an int. Because every field belongs to the
 * same static initialisation, they all become usable at the same moment.
 */
using ni.utils.str;

namespace rescueteam
{
	public static class RescueTeamStrings
	{
		/// <summary>
		/// From here to str_woodProduction the entries are sorted by ordinal string order, with
		/// uppercase before lowercase, which is why catSavedByHelicopter comes before
		/// catfirstaidkit. Static initialisers run in textual order, so this order decides only
		/// which Str is created first. What is used at run time is the quoted text: renaming a
		/// field keeps its value, while editing the text produces a different Str.
		/// </summary>
		public static readonly Str str_agent = Str.create("agent");
		public static readonly Str str_arrivedActorsCount = Str.create("arrivedActorsCount");
		public static readonly Str str_bear = Str.create("bear");
		public static readonly Str str_boat = Str.create("boat");
		public static readonly Str str_boneProduction = Str.create("boneProduction");
		public static readonly Str str_boosterUpgradeProduction = Str.create("boosterUpgradeProduction");
		public static readonly Str str_building = Str.create("building");
		public static readonly Str str_bulldozer = Str.create("bulldozer");
		public static readonly Str str_canGoHome = Str.create("canGoHome");
		public static readonly Str str_cat = Str.create("cat");
		/// <summary>
		/// The cat and dog entries form matching pairs with the same suffixes, from ForBoat through
		/// firstaidkit.
		/// </summary>
		public static readonly Str str_catForBoat = Str.create("catForBoat");
		public static readonly Str str_catForBulldozer = Str.create("catForBulldozer");
		public static readonly Str str_catForCure = Str.create("catForCure");
		public static readonly Str str_catForCureTea = Str.create("catForCureTea");
		public static readonly Str str_catForCurecold = Str.create("catForCurecold");
		public static readonly Str str_catForGooddog = Str.create("catForGooddog");
		public static readonly Str str_catForHelicopter1 = Str.create("catForHelicopter1");
		public static readonly Str str_catForLiftBase = Str.create("catForLiftBase");
		public static readonly Str str_catSavedByHelicopter = Str.create("catSavedByHelicopter");
		public static readonly Str str_catfirstaidkit = Str.create("catfirstaidkit");
		public static readonly Str str_cranemachine = Str.create("cranemachine");
		public static readonly Str str_dog = Str.create("dog");
		public static readonly Str str_dogForBoat = Str.create("dogForBoat");
		public static readonly Str str_dogForBulldozer = Str.create("dogForBulldozer");
		public static readonly Str str_dogForCure = Str.create("dogForCure");
		public static readonly Str str_dogForCureTea = Str.create("dogForCureTea");
		public static readonly Str str_dogForCurecold = Str.create("dogForCurecold");
		public static readonly Str str_dogForGooddog = Str.create("dogForGooddog");
		public static readonly Str str_dogForHelicopter1 = Str.create("dogForHelicopter1");
		public static readonly Str str_dogForLiftBase = Str.create("dogForLiftBase");
		public static readonly Str str_dogSavedByHelicopter = Str.create("dogSavedByHelicopter");
		public static readonly Str str_dogfirstaidkit = Str.create("dogfirstaidkit");
		public static readonly Str str_expert = Str.create("expert");
		public static readonly Str str_fireman = Str.create("fireman");
		public static readonly Str str_foodProduction = Str.create("foodProduction");
		public static readonly Str str_fuelProduction = Str.create("fuelProduction");
		public static readonly Str str_gatherItem = Str.create("gatherItem");
		public static readonly Str str_gooddog = Str.create("gooddog");
		public static readonly Str str_gooddogWorkerBaseFeature = Str.create("gooddogWorkerBaseFeature");
		public static readonly Str str_heli = Str.create("heli");
		public static readonly Str str_helicopter = Str.create("helicopter");
		public static readonly Str str_helicopterOutOfScreen = Str.create("helicopterOutOfScreen");
		public static readonly Str str_helipad1 = Str.create("helipad1");
		public static readonly Str str_kangaroo = Str.create("kangaroo");
		public static readonly Str str_lastShopPoints = Str.create("lastShopPoints");
		public static readonly Str str_liftcabine = Str.create("liftcabine");
		public static readonly Str str_luggage = Str.create("luggage");
		public static readonly Str str_medic = Str.create("medic");
		public static readonly Str str_moneyProduction = Str.create("moneyProduction");
		public static readonly Str str_newbie = Str.create("newbie");
		public static readonly Str str_panda = Str.create("panda");
		public static readonly Str str_people = Str.create("people");
		public static readonly Str str_plane = Str.create("plane");
		public static readonly Str str_policeman = Str.create("policeman");
		public static readonly Str str_relax = Str.create("relax");
		public static readonly Str str_rescuebase = Str.create("rescuebase");
		public static readonly Str str_train = Str.create("train");
		public static readonly Str str_transport = Str.create("transport");
		public static readonly Str str_woodProduction = Str.create("woodProduction");
		/// <summary>
		/// Unlike the entries above, the text here is a folder-style path rather than a word
		/// matching the field name.
		/// </summary>
		public static readonly Str str_cursorsPath = Str.create("Textures/cursors");
		/// <summary>
		/// Despite the str_ prefix, this field is an int. It is computed by a call that runs last,
		/// during this class's initialisation. If that call throws, C# raises a
		/// TypeInitializationException, and every field of RescueTeamStrings becomes unreachable,
		/// not just this one.
		/// </summary>
		public static readonly int str_criminalTagsCount = A.d.C("CriminalTagsAmount");
	}
}
