/*
 * Holds the string keys and fixed values that go into analytics event payloads, grouped by event
 * family in nested static classes. Whatever string sits here is the field name that appears in
 * sent data, so changing a value renames that field in all later events. The trailing comments
 * give the value type each key is expected to carry. ForBoost is the only method; it maps a boost
 * type to its spend-type string.
 */
using System;

using Alsanor.Tracking;
using Alsanor.Tracking.Parameters;

namespace alsanor.spiritbubbles
{
	public static class TrackingConstants
	{
		/// <summary>
		/// Keys prefixed HACT_ line up with the "hact" event name that TrackingService sends from
		/// TrackHardCurrencySpent.
		/// </summary>
		public static class HardCurrency
		{
			/// <summary>
			/// The string "uuid" is also the key in DailyChallenge and PaymentFunnel, so a single
			/// payload cannot hold two of these under separate names.
			/// </summary>
			public const string UUID = "uuid"; // int
			public const string HARD_CURRENCY = "hac"; // int
			public const string IN_GAMEPLAY = "ingame"; // bool
			public const string HACT_TYPE = "hct"; // string
			public const string HACT_FLOW = "flow"; // str
			public const string HACT_ITEM_NAME = "hci"; // str
			public const string HACT_AMOUNT_BOUGHT = "amb"; // int
			public const string HACT_COINS_SPENT = "ams"; // int
			/// <summary>
			/// Same "loc" string as CityTransactions.LOCATION and
			/// PaymentFunnel.PAYMENT_FUNNEL_LOCATION.
			/// </summary>
			public const string HACT_LOCATION = "loc"; // string
			/// <summary>
			/// "step" and "step_index" match PaymentFunnel's PAYMENT_FUNNEL_STEP and
			/// PAYMENT_FUNNEL_STEP_INDEX, which TrackRatingFunnel also reuses.
			/// </summary>
			public const string FUNNEL_STEP = "step";
			public const string FUNNEL_STEP_INDEX = "step_index";

			/// <summary>
			/// Spend-type values; ForBoost chooses among the last three.
			/// </summary>
			public static class Types
			{
				public const string SHOP = "shop";
				public const string REFILL_LIVES = "refill_lives";
				public const string UPGRADE_FACTORY = "upgrade_factory";
				public const string BUILD_FACTORY = "build_factory";
				public const string EXTRA_SHOTS = "extra_shots";
				public const string TRADER_REQUEST = "trader_request";
				/// <summary>
				/// The boost strings share their prefixes with the GameStatistics keys, for example
				/// bst_fireball here and bst_fireball_bought there.
				/// </summary>
				public const string BOOST_REMOVE_HINGE = "bst_rm_hinge";
				public const string BOOST_FIREBALL = "bst_fireball";
				public const string BOOST_BOMB_RUSH = "bst_bmb_rsh";

				/// <summary>
				/// Maps each playable boost to its type string, for example Fireball gives
				/// "bst_fireball". None and any unlisted value log an error and return the
				/// "___invalid_boost" marker instead of throwing, so the caller always gets a
				/// string.
				/// </summary>
				public static string ForBoost(gameplay.BoostType boostType)
				{
					string moneyType;
					switch (boostType)
					{
						case gameplay.BoostType.RemoveHinge:
							moneyType = BOOST_REMOVE_HINGE;
							break;
						case gameplay.BoostType.Fireball:
							moneyType = BOOST_FIREBALL;
							break;
						case gameplay.BoostType.BombRush:
							moneyType = BOOST_BOMB_RUSH;
							break;
						case gameplay.BoostType.None:
						default:
							SBDebug.LogError("Invalid boost type", boostType.ToString());
							moneyType = "___invalid_boost";
							break;
					}
					return moneyType;
				}
			}

			/// <summary>
			/// Flow values: the first three share the "game" prefix, and the rest name shop and
			/// city screens.
			/// </summary>
			public static class Flow
			{
				public const string HACT_FLOW_GAME = "game";
				public const string HACT_FLOW_GAME_LOST = "game_lost";
				public const string HACT_FLOW_GAME_PAUSED = "game_paused";
				public const string HACT_FLOW_RESOURCE_BAR = "resource_bar";
				public const string HACT_FLOW_CITY_SHOP = "city_shop";
				public const string HACT_FLOW_BOOST_SHOP = "boost_shop";
				public const string HACT_FLOW_TABBED_SHOP = "tabbed_shop";
				public const string HACT_FLOW_CITY = "city";
				public const string HACT_FLOW_CITY_START_LEVEL = "start_level";
			}
		}

		/// <summary>
		/// Keys for the "city_ta" event. TrackingService's static helpers fill NET_COINS,
		/// NET_RESOURCE1 to 3 and NET_BOOST1 to 3.
		/// </summary>
		public static class CityTransactions
		{
			public const string LOCATION = "loc"; // string
			public const string TRANSACTION_NAME = "ta"; // string
			public const string NET_COINS = "nc"; // int
			/// <summary>
			/// The numbered slots take Common, Rare and Epic amounts in
			/// AddNetResourcesToParameters.
			/// </summary>
			public const string NET_RESOURCE1 = "nr1"; // int
			public const string NET_RESOURCE2 = "nr2"; // int
			public const string NET_RESOURCE3 = "nr3"; // int
			/// <summary>
			/// The numbered slots take RemoveHinge, Fireball and BombRush counts in
			/// AddNetBoostsToParameters, the same order as the boost strings above.
			/// </summary>
			public const string NET_BOOST1 = "nb1"; // int
			public const string NET_BOOST2 = "nb2"; // int
			public const string NET_BOOST3 = "nb3"; // int
			public const string BUILDERS_REQUIRED = "bldr_req"; // int
			public const string FACTORY_CURRENT_TIER = "fac_tier"; // int
			public const string FACTORY_FILL_PERCENT = "fac_fill"; // int
			public const string BUILDING_IDENTIFIER = "bldg_id"; // string
		}
		/// <summary>
		/// Daily challenge payload keys; START_TIME is the only key here typed as long.
		/// </summary>
		public static class DailyChallenge
		{
			public const string UUID = "uuid"; // int
			public const string OBJECTIVE_INDEX = "o_index"; // int
			public const string REWARD_TYPE = "r_type"; // string
			public const string REWARD_AMOUNT = "r_amount"; // int
			public const string STATE = "chl_state"; // string
			public const string CITY = "city"; // int
			public const string ITEMS_REMAINING = "itms_remain"; // int
			public const string START_TIME = "start_ts"; // long

			public static class Step
			{
				public const string TIME_UP = "timeup";
				public const string INVALID = "invalid";
				public const string COLLECTED = "collected";
				public const string IN_PROGRESS = "in_progress";
			}
		}
		/// <summary>
		/// Keys for the "facebook" payload. Actions holds three action strings and, unlike the
		/// other constants in this class, uses PascalCase names.
		/// </summary>
		public static class Facebook
		{
			public const string FRIEND_AMOUNT = "pfbf"; // int
			public const string FRIEND_AMOUNT_LEVEL = "pfbf_lvl"; // int
			public const string LEVEL_RANK = "fbf_r"; // int
			public const string ACTION = "action"; // string

			public static class Actions
			{
				public const string Login = "login";
				public const string Logout = "logout";
				public const string LoginFailed = "login_failed";
			}
		}

		/// <summary>
		/// TrackFunnel fills these with the step's numeric enum value and its enum name.
		/// </summary>
		public static class Funnel
		{
			public const string STEP_NUMBER = "step_number";
			public const string STEP_DESCRIPTION = "step_description";
		}

		/// <summary>
		/// A bought and a used key for each of the three boosts, plus coins spent.
		/// </summary>
		public static class GameStatistics
		{
			public const string BOOST_REMOVE_HINGE_BOUGHT = "bst_rm_hinge_bought";
			public const string BOOST_REMOVE_HINGE_USED = "bst_rm_hinge_used";
			public const string BOOST_FIREBALL_BOUGHT = "bst_fireball_bought";
			public const string BOOST_FIREBALL_USED = "bst_fireball_used";
			public const string BOOST_BOMB_RUSH_BOUGHT = "bst_bmb_rsh_bought";
			public const string BOOST_BOMB_RUSH_USED = "bst_bmb_rsh_used";
			public const string COINS_SPENT = "sp_coins";
		}

		public static class General
		{
			public const string GAME_LANGUAGE = "game_lng"; // string
		}

		/// <summary>
		/// Event-name strings rather than payload keys.
		/// </summary>
		public static class GenericEvents
		{
			public const string FORCE_UPDATE = "force_update";
			public const string SOFT_UPDATE_AFTER_ERROR = "soft_update_after_error";
			public const string SOFT_UPDATE_CLICKED = "soft_update_clicked";
			public const string APPLY_EXTENDED_LIVES_FROM_SHARED_INVENTORY = "apply_extended_lives_from_shared_inventory";
			public const string QUIT = "quit";
		}
		/// <summary>
		/// Level identity keys. ID shares "lvl_id" with Progress.LAST_PLAYED_LEVEL_ID, so both
		/// write the same field when put in one payload.
		/// </summary>
		public static class Level
		{
			public const string CITY = "lvl_cty"; // int
			public const string BRANCH = "lvl_brch"; // int
			public const string LEVEL = "lvl_lvl"; // int
			public const string TIER = "lvl_ep"; // int
			public const string ID = "lvl_id"; // int
		}

		/// <summary>
		/// Keys for "payment_details". TrackPaymentFunnel writes STEP, MESSAGE, PRODUCT_ID and
		/// ORDER_ID itself; the other keys are not set anywhere in TrackingService.
		/// </summary>
		public static class PaymentFunnel
		{
			public const string PAYMENT_FUNNEL_UUID = "uuid"; // int
			public const string PAYMENT_FUNNEL_HARD_CURRENCY_FLOW_UUID = "hc_funnel_uuid"; // string
			public const string PAYMENT_FUNNEL_FLOW = "flow"; // string
			public const string PAYMENT_FUNNEL_COINS_REQUIRED = "coins_req"; // string
			public const string PAYMENT_FUNNEL_IS_EXTENDED_LIVES_PURCHASE = "ext_lvs"; // bool
			public const string PAYMENT_FUNNEL_LOCATION = "loc"; // string
			public const string PAYMENT_FUNNEL_MESSAGE = "message"; // string
			public const string PAYMENT_FUNNEL_PRODUCT_ID = "prodid"; // string
			public const string PAYMENT_FUNNEL_ORDER_ID = "order_id"; // string
			public const string PAYMENT_FUNNEL_STEP = "step"; // string
			public const string PAYMENT_FUNNEL_STEP_INDEX = "step_index";

			/// <summary>
			/// Step values covering opening the shop, a buy attempt, product validation, and the
			/// cancel, failure and success outcomes.
			/// </summary>
			public static class Step
			{
				public const string OPEN_SHOP = "open_shop";
				public const string CANCELLED = "cancelled";
				public const string BUY_PRODUCT = "buy_product";
				public const string BUY_PRODUCT_FAILED = "buy_product_failed";
				public const string CANCELLED_DURING_BUY = "cancelled_during_buy";
				public const string VALIDATE_PRODUCT = "validate_product";
				public const string VALIDATE_PRODUCT_RESULT = "validate_product_result";
				public const string BUY_PRODUCT_SUCCESS = "buy_product_success";
			}
		}
		/// <summary>
		/// Keys filled by TrackPerformance. DURATION and HIGHEST_FRAMETIME carry values multiplied
		/// by 1000, and ABOVE_THRESHOLD a ratio multiplied by 100, all rounded to int.
		/// </summary>
		public static class Performance
		{
			public const string OPERATION = "op"; // string
			public const string PARAMETER = "param"; // string
			public const string DURATION = "dur"; // int
			public const string HIGHEST_FRAMETIME = "hft"; // int
			public const string ABOVE_THRESHOLD = "at"; // int

			/// <summary>
			/// Names written under OPERATION.
			/// </summary>
			public static class Operations
			{
				public const string LOAD_LEVEL = "load_level";
				public const string LEVEL_OVERVIEW = "level_overview";
			}
		}

		/// <summary>
		/// Player progress snapshot keys; LAST_PLAYED_LEVEL_ID uses the same "lvl_id" string as
		/// Level.ID.
		/// </summary>
		public static class Progress
		{
			public const string CURRENT_CITY = "c_c"; // int
			public const string MAX_CITY = "max_c"; // int
			public const string MAX_LEVEL = "max_l"; // int
			public const string MAX_LEVEL_ID = "max_id"; // int
			public const string MAX_LIVES = "max_lvs"; // int
			public const string LAST_PLAYED_LEVEL_ID = "lvl_id"; // int
			public const string RESOURCE1 = "r1"; // int
			public const string RESOURCE2 = "r2"; // int
			public const string RESOURCE3 = "r3"; // int
		}

		/// <summary>
		/// Rating dialog step strings. TrackRatingFunnel sends a step string under PaymentFunnel's
		/// "step" key.
		/// </summary>
		public static class RatingFunnel
		{
			public static class Step
			{
				public const string START = "start";
				public const string NO = "no_dont_like";
				public const string SUBMITTED_FEEDBACK = "submitted_feedback";
				public const string NO_FEEDBACK = "no_feedback";
				public const string YES = "yes_like";
				public const string RATE_NOW = "rate_app_now";
				public const string NEVER = "never";
				public const string LATER = "later";
				public const string CANCEL = "cancel";
			}
		}

		/// <summary>
		/// Per-round payload keys. SHOW_ME_BUTTON_ID uses "sm_id", the same string as
		/// ShowMeButton.SHOW_ME_ID.
		/// </summary>
		public static class Round
		{
			public const string SHOTS_GIVEN = "mmove"; // int
			public const string SHOTS_FIRED = "move"; // int
			public const string SHOTS_LEFT = "mvsleft"; // int
			public const string EXTRA_SHOTS_BOUGHT = "mvs_xtra"; // int
			public const string OBJECTIVE_TYPE = "obj_t"; // string
			public const string OBJECTIVES_GIVEN = "mobj"; // int
			public const string OBJECTIVES_DONE = "obj"; // int
			public const string COMPANION_TYPE = "comp_t"; // string
			public const string PERCENT_COMPLETE = "s_y"; // int
			public const string IS_IN_DAILY_CHALLENGE = "in_dc"; // bool
			public const string HAS_BUILDER_REWARD = "bldr"; // bool
			public const string SHOW_ME_BUTTON_ID = "sm_id"; //string
		}

		/// <summary>
		/// Keys for the "show_me" event built in TrackShowMeButton. DAILY_CHALLENGE_SOURCE_TYPE is
		/// a value for SOURCE_TYPE, not a key.
		/// </summary>
		public static class ShowMeButton
		{
			public const string SOURCE_TYPE = "s_t"; // string
			public const string SOURCE_NAME = "s_n"; // string
			public const string SUGGESTED_LEVEL = "sugg_lvl"; // string
			public const string SHOW_ME_ID = "sm_id"; // string

			public const string DAILY_CHALLENGE_SOURCE_TYPE = "DailyChallenge";
		}

		public static class SoftCurrency
		{
			public const string LIVES = "lives";
			public const string NET_LIVES = "nlive";
		}

		/// <summary>
		/// Keys for the "use_boost" payload, which TrackUseBoost forwards unchanged.
		/// </summary>
		public static class UseBoost
		{
			public const string BOOSTS_LEFT = "boosts_left"; // int
			public const string BOOST_TYPE = "boost_type"; // string
		}

		/// <summary>
		/// Keys for "video_ads", which TrackVideoAd forwards unchanged. Origins, Providers and
		/// UserActions hold the values for ORIGIN, PROVIDER and USER_ACTION.
		/// </summary>
		public static class VideoAds
		{
			public const string IN_GAMEPLAY = "in_gp";
			public const string AD_TIME = "adtime";
			public const string ORIGIN = "orgn";
			public const string PROVIDER = "provider";
			public const string USER_ACTION = "user_action";

			public static class Origins {
				public const string OUT_OF_LIVES = "out_of_lives";
			}

			public static class Providers {
				public const string FYBER = "fyber";
			}

			public static class UserActions {
				public const string START = "start";
				public const string END = "end";
				public const string CANCEL = "cancel";
				public const string FAIL = "fail";
				public const string VIDE_CAP_REACHED = "viewcapreached";
				public const string NO_INVENTORY = "noinventory";
			}
		}
	}
}
