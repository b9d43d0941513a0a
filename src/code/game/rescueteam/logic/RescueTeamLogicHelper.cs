/*
 * Static helpers for the rescue-team game logic. They read values out of feature actions and
 * entity blackboards, derive star ratings and upgrade levels, and read or set per-user flags in
 * the profile store. Every profile flag uses one key form: the current user name, then a fixed
 * tag, then an index. Each getter must build exactly the same string as its setter. Two static
 * tables are filled once, when the class is first used: a list of evidence variable names and a
 * map from evidence tags to image names.
 */
using System.Collections.Generic;
using ni.utils.calc;
using ni.utils.str;
using ni.game.logic;
using ni.utils;
using ni.game.logic.features;
using UnityEngine;
using entity_id = ni.game.logic.EntityObject;
using ni.utils.math;
using worker_queue = ni.utils.str.Str;
using ni.game.logic.actions;
using ni.game.based.text;
using ni.game.based;

namespace rescueteam.logic {

	public static class RescueTeamLogicHelper {

		public static readonly int BOOSTERS_COUNT = A.d.C("boostersCount");

		/// <summary>
		/// Pool that getRandomIdleSequence picks from for workers.
		/// </summary>
		private static Str[] myWorkerIdleSequences = new Str[] {
			SystemStrings.str_idle0,
			SystemStrings.str_idle1,
			Str.create("work5"),
		};

		/// <summary>
		/// Looks up the named feature on the descriptor and passes its change-variables actions to
		/// the list overload. Returns null when the descriptor has no such feature.
		/// </summary>
		public static CalcVarBase getFirstChangedVariable(GameObjectDescriptor gameObjectDescriptor, Str feature, Str varName = null) {
			FeatureBase gameObjectFeature = gameObjectDescriptor.getFeature(feature);

			if (gameObjectFeature != null) {
				return getFirstChangedVariable(gameObjectFeature.getActionsByType(SystemStrings.str_changeVariables), varName);
			}

			return null;
		}

		/// <summary>
		/// A lower time earns more stars, and each bound is exclusive. With 3-, 2- and 1-star times
		/// of 60, 90 and 120, a time of 75 fails the first test and passes the second, giving 2. A
		/// time of 120 or more gives 0.
		/// </summary>
		public static int getLevelStarsAmount(int levelTime, LevelObject levelObject) {
			int starsAmount = 0;

			if (levelTime < levelObject.getLevel3StarsTime()) {
				starsAmount = 3;
			} else if (levelTime < levelObject.getLevel2StarsTime()) {
				starsAmount = 2;
			} else if (levelTime < levelObject.getLevel1StarsTime()) {
				starsAmount = 1;
			}

			return starsAmount;
		}

		/// <summary>
		/// Scans the actions in order and returns the first variable of any change-variables action
		/// whose name matches varName. When varName is null it returns the first variable found.
		/// Returns null if nothing matches or the list is null.
		/// </summary>
		public static CalcVarBase getFirstChangedVariable(List<ActionBase> actions, Str varName = null) {
			if (actions != null) {
				for (int i = 0; i < actions.Count; i++) {
					if (actions[i].getType() == SystemStrings.str_changeVariables) {
						// The cast relies on the type string: any action reporting this type must
						// be a ChangeVariablesAction.
						List<CalcVarBase> myVariables = ((ChangeVariablesAction)actions[i]).getVariables();

						for (int iV = 0; iV < myVariables.Count; iV++) {
							CalcVarBase calcVar = myVariables[iV];

							if (varName == null || calcVar.getName() == varName) {
								return calcVar;
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The quantity is the value of the first variable changed by the returned-to-base feature.
		/// A null feature at either step yields 0, and so does a feature with no changed variable.
		/// </summary>
		public static int getPurchasedGoodsQuantity(ActorWorkFeature actorWorkFeature) {
			if (actorWorkFeature != null) {
				FeatureBase returnedToBaseFeat = actorWorkFeature.getReturnedToBaseFeature();

				if (returnedToBaseFeat != null) {
					CalcVarBase var = getFirstChangedVariable(returnedToBaseFeat.getActionsByType(SystemStrings.str_changeVariables));
					if (var != null) {
						return TypeConvert.asInt(var.getValue());
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// The blackboard entry must hold a boxed int, or the unboxing cast throws.
		/// </summary>
		public static int getWorkersAmountInBuilding(entity_id entity) {
			return (int)EntityUtils.getObjectFromBlackboard(entity, RescueTeamStrings.str_arrivedActorsCount);
		}

		/// <summary>
		/// Only entities whose role type is building get a level. All other entities, and entities
		/// without a descriptor, report 0.
		/// </summary>
		public static int getUpgradeLevel(entity_id entity) {
			GameObjectDescriptor desc = EntityUtils.getGameObjectDescriptor(entity);

			if (desc != null) {
				if (desc.getRoleType() == RescueTeamStrings.str_building) {
					return getUpgradeLevel(desc.getRole());
				}
			}

			return 0;
		}

		/// <summary>
		/// Matches the digit as a suffix or as its own segment, testing 1 before 2 before 3, so
		/// "hall_1_2" gives 1. "hall_12" matches none of the patterns and gives 0.
		/// </summary>
		public static int getUpgradeLevel(Str role) {
			if (role.String.EndsWith("_1") || role.String.Contains("_1_")) {
				return 1;
			} else if (role.String.EndsWith("_2") || role.String.Contains("_2_")) {
				return 2;
			} else if (role.String.EndsWith("_3") || role.String.Contains("_3_")) {
				return 3;
			}

			return 0;
		}

		public static bool isShopItemPurchased(int itemNum) {
			// With no current user name, the null-conditional yields null, which concatenates as
			// an empty string, so the key starts with the underscore tag. Unset keys read as
			// false.
			string saveName = GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_SHOP_ITEM_PURCHASED_" + itemNum.ToString();
			return GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(saveName, false);
		}

		/// <summary>
		/// Non-workers get null, so callers must handle a missing sequence.
		/// </summary>
		public static Str getRandomIdleSequence(entity_id entity) {
			if (EntityUtils.getRole(entity) == SystemStrings.str_worker) {
				return myWorkerIdleSequences[NIMathUtils.randomNormal(0, 2)];
			}

			return null;
		}

		/// <summary>
		/// getEvidenceVariableValue indexes this list directly, so valid indices run from 0 to 18.
		/// Any other index throws from the list indexer.
		/// </summary>
		private static List<Str> collectiblesList = new List<Str> {
			Str.create("evidenceTag0"),
			Str.create("evidenceTag1"),
			Str.create("evidenceTag2"),
			Str.create("evidenceTag3"),
			Str.create("evidenceTag4"),
			Str.create("evidenceTag5"),
			Str.create("evidenceTag6"),
			Str.create("evidenceTag7"),
			Str.create("evidenceTag8"),
			Str.create("evidenceTag9"),
			Str.create("evidenceTag10"),
			Str.create("evidenceTag11"),
			Str.create("evidenceTag12"),
			Str.create("evidenceTag13"),
			Str.create("evidenceTag15"),
			Str.create("evidenceTag16"),
			Str.create("evidenceTag17"),
			Str.create("evidenceTag18"),
			Str.create("evidenceTag19")
		};

		public static int getEvidenceVariableValue(int evidenceIndex) {
			return GameLogic.Instance.variablesManager.getVariableValueAsInt(
					collectiblesList[evidenceIndex]);
		}

		/// <summary>
		/// Returns the image name registered for the tag in the static constructor.
		/// </summary>
		public static Str getCollectibleImage(Str varName) {
			return myCraftMap.B(varName);
		}

		/// <summary>
		/// The key form must stay identical to the one in setEvidenceTagShown, or the stored flag
		/// is not found again.
		/// </summary>
		public static bool isEvidenceWasShown(int evidenceIndex) {
			string saveName = GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_EVIDENCE_SHOWN_" + evidenceIndex.ToString();
			return GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(saveName, false);
		}

		public static void setEvidenceTagShown(int evidenceIndex) {
			string saveName = GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_EVIDENCE_SHOWN_" + evidenceIndex.ToString();
			GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(saveName, true);
		}

		/// <summary>
		/// Static field initializers run before the static constructor body, so the map already
		/// exists when the entries are added.
		/// </summary>
		public static C.I<Str, Str> myCraftMap = new C.I<Str, Str>();
		static RescueTeamLogicHelper()
		{
			myCraftMap.a(Str.create("evidenceTag0"), Str.create("gmstandartelectrobug"));
			myCraftMap.a(Str.create("evidenceTag1"), Str.create("gmstandartgroundbug"));
			myCraftMap.a(Str.create("evidenceTag2"), Str.create("gmstandartwaterbug"));
			myCraftMap.a(Str.create("evidenceTag3"), Str.create("gmstandartangrybug"));
			myCraftMap.a(Str.create("evidenceTag4"), Str.create("gmstandartangrygroundbug"));
			myCraftMap.a(Str.create("evidenceTag5"), Str.create("gmstandartbugradar"));
			myCraftMap.a(Str.create("evidenceTag6"), Str.create("gmstandartangrywaterbug"));
			myCraftMap.a(Str.create("evidenceTag7"), Str.create("gmstandartelectrocable"));
			myCraftMap.a(Str.create("evidenceTag9"), Str.create("gmstandartsolarponel"));
			myCraftMap.a(Str.create("evidenceTag8"), Str.create("gmstandartsolarponel"));
			myCraftMap.a(Str.create("evidenceTag10"), Str.create("gmstandarttransformator"));
			myCraftMap.a(Str.create("evidenceTag11"), Str.create("gmstandarttransformator"));
			myCraftMap.a(Str.create("evidenceTag12"), Str.create("gmstandartcompressor"));
			myCraftMap.a(Str.create("evidenceTag13"), Str.create("gmstandartcompressor"));
			myCraftMap.a(Str.create("evidenceTag14"), Str.create("gmstandartleader"));
			myCraftMap.a(Str.create("evidenceTag15"), Str.create("gmstandartleader"));
			myCraftMap.a(Str.create("evidenceTag16"), Str.create("gmstandartozonizerpart2"));
			myCraftMap.a(Str.create("evidenceTag17"), Str.create("gmstandartgenerator1"));
			myCraftMap.a(Str.create("evidenceTag18"), Str.create("gmstandartpowerplant"));
			myCraftMap.a(Str.create("evidenceTag19"), Str.create("gmstandartinstallationscientist"));
		}

		/// <summary>
		/// Builds the variable name from the index, so 4 reads "criminalTag4". Unlike evidence, no
		/// fixed list bounds the index.
		/// </summary>
		public static int getCriminalTagVariableValue(int criminalTagIndex) {
			return GameLogic.Instance.variablesManager.getVariableValueAsInt(Str.create("criminalTag" + criminalTagIndex.ToString()));
		}

		public static bool isCriminalTagFound(int criminalTagIndex) {
			return GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_CRIMINAL_TAG_FOUND_" +
					criminalTagIndex.ToString(), false);
		}

		/// <summary>
		/// Shares its key with setCriminalTagShown. The "found" flag uses a separate key.
		/// </summary>
		public static bool isCriminalTagWasShown(int criminalTagIndex) {
			return GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_CRIMINAL_TAG_SHOWN_" +
					criminalTagIndex.ToString(), false);
		}

		public static void setCriminalTagShown(int criminalTagIndex) {
			GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(
					GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_CRIMINAL_TAG_SHOWN_" + criminalTagIndex.ToString(), true);
		}

		/// <summary>
		/// Reads the user's shop points as an integer, with no default given, and shows them
		/// formatted. A null text object is ignored.
		/// </summary>
		public static void setTotalCoinsText(TextObjectTMP textObject) {
			if (textObject != null) {
				int shopLevel = GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(GameLogic.Instance.userProfilesManager.getCurrentUserName()?.ToString() + "_SHOP_POINTS");
				textObject.setTextAsIs(StringUtils.formatInt(shopLevel));
			}
		}

	}

}
