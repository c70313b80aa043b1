// Stand-in for the game's script API: the script base class, the game's clock and controls, the
// player and the world. The game itself is not rebuilt; the host side (Host.cs) plays its part.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RDR2.Math;

namespace RDR2
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event EventHandler Aborted;
        // The host side raises no key presses: scripts read controls through Game.
#pragma warning disable CS0067
        public event KeyEventHandler KeyDown;
#pragma warning restore CS0067

        public int Interval { get; set; }

        /// <summary>
        /// In the game a Wait hands the frames to the game until ms have passed: the clock moves on,
        /// and a control pressed in the frame that is running is no longer just pressed.
        /// </summary>
        public void Wait(int ms)
        {
            Game.GameTime += ms;
            Game.JustPressed = null;
        }

        // Scripts import System.Windows.Forms too, whose Screen would make the name ambiguous there.
        protected sealed class Screen : UI.Screen
        {
        }

        internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
        internal void RaiseAborted() => Aborted?.Invoke(this, EventArgs.Empty);
    }

    public static class Game
    {
        public static Player Player { get; internal set; }
        /// <summary>Game milliseconds since the start.</summary>
        public static int GameTime { get; internal set; }
        internal static eInputType? JustPressed;

        /// <summary>True during the one frame after the host pressed the control.</summary>
        public static bool IsControlJustPressed(eInputType control)
        {
            return JustPressed == control;
        }
    }

    public sealed class Player
    {
        internal Player(Ped character)
        {
            Character = character;
        }

        public Ped Character { get; }
        public bool IgnoredByEveryone { get; set; }

        /// <summary>The player's index.</summary>
        public static explicit operator int(Player player)
        {
            return 0;
        }
    }

    /// <summary>Holds every entity and blip that is created, until it is deleted.</summary>
    public static class World
    {
        private static int lastHandle;
        internal static readonly Dictionary<int, Entity> Entities = new Dictionary<int, Entity>();
        internal static readonly List<Blip> Blips = new List<Blip>();

        public static Prop CreateProp(Model model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround)
        {
            return Add(new Prop(model, position, rotation));
        }

        public static Ped CreatePed(Model model, Vector3 position, float heading)
        {
            return Add(new Ped(model, position, heading));
        }

        public static Vehicle CreateVehicle(VehicleHash model, Vector3 position)
        {
            return Add(new Vehicle(new Model(model.ToString()), position));
        }

        public static Blip CreateBlip(Vector3 position, BlipType type)
        {
            return AddBlip(new Blip(type, position, null));
        }

        internal static T Add<T>(T entity) where T : Entity
        {
            entity.Handle = ++lastHandle;
            Entities.Add(entity.Handle, entity);
            return entity;
        }

        internal static Blip AddBlip(Blip blip)
        {
            blip.Handle = ++lastHandle;
            Blips.Add(blip);
            return blip;
        }

        internal static void Remove(Entity entity)
        {
            Entities.Remove(entity.Handle);
            Blips.RemoveAll(b => b.Entity == entity);
        }

        /// <summary>The entity with that handle, or null where the world holds none.</summary>
        internal static T Get<T>(int handle) where T : Entity
        {
            Entities.TryGetValue(handle, out Entity entity);
            return entity as T;
        }
    }
}
