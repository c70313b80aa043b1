// Stand-in for the game's script API: the native functions the script calls, by the game's names.
// Entities are named by handle, the player by index. The calls that only uncalled script methods
// make have the plainest body.
using System;
using RDR2.Math;

namespace RDR2.Native
{
    public static class ENTITY
    {
        public static bool DOES_ENTITY_EXIST(int entity)
        {
            return World.Entities.ContainsKey(entity);
        }

        public static void FREEZE_ENTITY_POSITION(int entity, bool frozen)
        {
            World.Get<Entity>(entity).IsFrozen = frozen;
        }

        public static void _SET_ENTITY_CUSTOM_PICKUP_RADIUS(int entity, float radius)
        {
        }
    }

    public static class LAW
    {
        internal static bool LawDisabled, DisturbanceCrimesDisabled;

        public static void _SET_LAW_DISABLED(bool disabled)
        {
            LawDisabled = disabled;
        }

        public static void SET_DISABLE_DISTURBANCE_CRIMES(int player, bool disabled)
        {
            DisturbanceCrimesDisabled = disabled;
        }

        /// <summary>Nothing in the stand-in starts a law incident.</summary>
        public static bool IS_LAW_INCIDENT_ACTIVE(int player)
        {
            return false;
        }
    }

    public static class PLAYER
    {
        /// <summary>How many times the player's wanted level has been cleared.</summary>
        internal static int WantedLevelClears;

        public static void CLEAR_PLAYER_WANTED_LEVEL(int player)
        {
            WantedLevelClears++;
        }
    }

    public static class MISC
    {
        internal static readonly Random Random = new Random();

        /// <summary>A number from min up to, not including, max.</summary>
        public static int GET_RANDOM_INT_IN_RANGE(int min, int max)
        {
            return Random.Next(min, max);
        }

        public static int GET_HASH_KEY(string name)
        {
            return Model.HashOf(name);
        }
    }

    public static class PED
    {
        public static void SET_PED_FLEE_ATTRIBUTES(int ped, int attributes, bool enable)
        {
            World.Get<Ped>(ped).FleeAttributes = enable ? attributes : 0;
        }

        public static void SET_BLOCKING_OF_NON_TEMPORARY_EVENTS(int ped, bool block)
        {
            World.Get<Ped>(ped).BlocksNonTemporaryEvents = block;
        }

        public static void _EQUIP_META_PED_OUTFIT_PRESET(int ped, int preset, bool keepAccessories)
        {
            World.Get<Ped>(ped).Outfit = preset;
        }

        public static void SET_PED_CAN_BE_TARGETTED_BY_PLAYER(int ped, int player, bool can)
        {
            World.Get<Ped>(ped).TargettableByPlayer = can;
        }

        public static int _GET_FIRST_ENTITY_PED_IS_CARRYING(int ped)
        {
            return 0;
        }
    }

    public static class TASK
    {
        public static void TASK_PLACE_CARRIED_ENTITY_AT_COORD(int ped, int entity, Vector3 position, float p3, int p4)
        {
        }
    }
}
