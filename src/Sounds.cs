/*
 * Holds the ids and a few numeric settings of the sound system as compile-time constants, grouped
 * by area in nested static classes, so callers name a sound through a constant rather than a
 * literal. Each id string begins with the prefix of its area, matching the nested class it sits
 * in. Because these are const, their values are built into the calling code at compile time, so a
 * changed value only takes effect in callers once they are rebuilt.
 */
namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Sound ids of the sounds collections, by area. A *_VARIATIONS constant is the number of clip
    /// variations registered under the id before it.
    /// </summary>
    public static class Sounds
    {
        /// <summary>
        /// Ids for menu and button feedback; of these, only BIG_BUTTON_CLICK comes with a
        /// variations count.
        /// </summary>
        public static class UI
        {
            public const string BIG_BUTTON_CLICK = "ui_big_button_click";
            /// <summary>
            /// A variations count sits directly after its id, so the two should move together
            /// whenever entries are reordered.
            /// </summary>
            public const int BIG_BUTTON_CLICK_VARIATIONS = 3;
            public const string LIVES_REFILLED = "ui_lives_refilled";
            public const string MENU_OPEN = "ui_menu_open";
            public const string OUT_OF_LIVES = "ui_out_of_lives";
            public const string PURCHASE_COINS = "ui_purchase_coins";
            public const string PURCHASE_SUCCESFULL = "ui_purchase_succesfull";
            public const string SMALL_BUTTON_CLICK = "ui_small_button_click";
        }

        /// <summary>
        /// Ids for selecting city buildings and for a completed trade; none of them has a
        /// variations count.
        /// </summary>
        public static class City
        {
            public const string FACTORY_SELECTED = "city_factory_selected";
            public const string MONUMENT_SELECTED = "city_monument_selected";
            public const string RESTAURANT_SELECTED = "city_restaurant_selected";
            public const string TRADER_SELECTED = "city_trader_selected";
            public const string TRADER_SUCCESFULL_TRADE = "city_trader_succesfull_trade";
        }

        /// <summary>
        /// Ids for events inside a level, such as boosts, bubbles, pigeons and the level result;
        /// three of them carry a variations count of three.
        /// </summary>
        public static class Gameplay
        {
            public const string BALLOON_ACCELERATES_CAST = "gameplay_balloon_accelerates_cast";
            public const string BALLOON_FLAMETHROWER = "gameplay_balloon_flamethrower";
            /// <summary>
            /// Belongs to BALLOON_FLAMETHROWER, the id just above it.
            /// </summary>
            public const int BALLOON_FLAMETHROWER_VARIATIONS = 3;
            public const string BOMB_RUSH_BOOST_ACTIVATION = "gameplay_bomb_rush_boost_activation";
            public const string BOMB_RUSH_BOOST_BUTTON_PRESS = "gameplay_bomb_rush_boost_button_press";
            public const string BOMB_RUSH_BOOST_POWERUP_SPAWNING = "gameplay_bomb_rush_boost_powerup_spawning";
            public const string BOMB_RUSH_BOOST_SPAWNING_SEQUENCE = "gameplay_bomb_rush_boost_spawning_sequence";
            public const string BUBBLE_LIT_TORCH = "gameplay_bubble_lit_torch";
            public const string BUBBLE_SNAP = "gameplay_bubble_snap";
            public const string BUBBLES_EXPLOSION = "gameplay_bubbles_explosion";
            public const string CANNON_SLIDE_IN = "gameplay_cannon_slide_in";
            public const string CUPCAKE_COLLECTED = "gameplay_cupcake_collected";
            public const string FIREBALL_BOOST_ACTIVATION = "gameplay_fireball_boost_activation";
            /// <summary>
            /// Named as a loop, unlike the single-shot ids around it.
            /// </summary>
            public const string FIREBALL_BOOST_BURN_LOOP = "gameplay_fireball_boost_burn_loop";
            public const string FIREBALL_BOOST_EXPLOSION = "gameplay_fireball_boost_explosion";
            public const string FIREBALL_BOOST_SHOT = "gameplay_fireball_boost_shot";
            public const string FIREWORKS = "gameplay_fireworks";
            public const string GP_HELICOPTER_HINGES = "gameplay_gp_helicopter_hinges";
            public const string GP_TURBINE_BUBBLES = "gameplay_gp_turbine_bubbles";
            public const string KEY_COLLECTED = "gameplay_key_collected";
            public const string LEVEL_LOST = "gameplay_level_lost";
            public const string LEVEL_WON = "gameplay_level_won";
            public const string OBJECTIVE_COMPLETE = "gameplay_objective_complete";
            public const string PIGEON_DISAPPOINTED = "gameplay_pigeon_disappointed";
            public const int PIGEON_DISAPPOINTED_VARIATIONS = 3;
            public const string PIGEON_ENTER_HOUSE = "gameplay_pigeon_enter_house";
            public const string PIGEON_HOUSE_DESTROY_SUPPORT = "gameplay_pigeon_house_destroy_support";
            public const int PIGEON_HOUSE_DESTROY_SUPPORT_VARIATIONS = 3;
            public const string PIGEON_HOUSE_HINGE_ATTACH = "gameplay_pigeon_house_hinge_attach";
            public const string PIGEON_HOUSE_HINGE_FLIGHT = "gameplay_pigeon_house_hinge_flight";
            public const string PIGEON_HOUSE_HINGE_THROW = "gameplay_pigeon_house_hinge_throw";
            public const string PIGEON_LEAVE_HOUSE = "gameplay_pigeon_leave_house";
            public const string REMOVE_HINGE_BOOST_ACTIVATION = "gameplay_remove_hinge_boost_activation";
            public const string REMOVE_HINGE_BOOST_UNHINGE = "gameplay_remove_hinge_boost_unhinge";
        }

        /// <summary>
        /// The only sound id here is the background track; the other two are float volume settings,
        /// with the fade-out value of 0.2 lower than the regular 0.7.
        /// </summary>
        public static class Music
        {
            /// <summary>
            /// Has the music_ prefix, like every id of this area.
            /// </summary>
            public const string GAMEPLAY_BACKGROUND_MUSIC = "music_gameplay_background_music";
            public const float GAMEPLAY_MUSIC_FADE_OUT_VOLUME = 0.2f;
            public const float GAMEPLAY_MUSIC_VOLUME = 0.7f;
        }

        /// <summary>
        /// Character voice ids; every one except RACCOON_CELEBRATION_LEVEL_WON has a variations
        /// count of three.
        /// </summary>
        public static class Voice
        {
            public const string CROCODILE_TALKING = "voice_crocodile_talking";
            /// <summary>
            /// Belongs to CROCODILE_TALKING, the id just above it.
            /// </summary>
            public const int CROCODILE_TALKING_VARIATIONS = 3;
            public const string PELICAN_TALKING = "voice_pelican_talking";
            public const int PELICAN_TALKING_VARIATIONS = 3;
            public const string RACCOON_CELEBRATION_LEVEL_WON = "voice_raccoon_celebration_level_won";
            public const string RACCOON_CELEBRATION_STRONG = "voice_raccoon_celebration_strong";
            public const int RACCOON_CELEBRATION_STRONG_VARIATIONS = 3;
            public const string RACCOON_DUCKING = "voice_raccoon_ducking";
            public const int RACCOON_DUCKING_VARIATIONS = 3;
            public const string RACCOON_SAD = "voice_raccoon_sad";
            public const int RACCOON_SAD_VARIATIONS = 3;
            public const string RACCOON_TALKING = "voice_raccoon_talking";
            public const int RACCOON_TALKING_VARIATIONS = 3;
        }
    }
}
