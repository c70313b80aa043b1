// Stand-in for the game's script API: the game host's side, for the example and the tests only. It
// starts a fresh world, runs the script's frames, presses controls, unloads the script, kills or
// hogties peds, and reads back what the world holds and what was shown.
using System.Collections.Generic;
using RDR2.Math;
using RDR2.Native;
using RDR2.UI;

namespace RDR2
{
    public sealed class Host
    {
        /// <summary>Game milliseconds that one frame lasts.</summary>
        public const int FrameMilliseconds = 16;

        private readonly Script script;
        private eInputType? pressed;

        /// <summary>Starts a fresh world at game time 0, with the player's ped at the origin.</summary>
        public Host(Script script)
        {
            this.script = script;
            World.Entities.Clear();
            World.Blips.Clear();
            Screen.Shown.Clear();
            LAW.LawDisabled = LAW.DisturbanceCrimesDisabled = false;
            PLAYER.WantedLevelClears = 0;
            Game.GameTime = 0;
            Game.JustPressed = null;
            Game.Player = new Player(World.CreatePed(new Model("player"), new Vector3(), 0));
        }

        /// <summary>Raises the script's Tick, then moves the clock on by one frame.</summary>
        public void Frame()
        {
            Game.JustPressed = pressed;
            pressed = null;
            script.RaiseTick();
            Game.JustPressed = null;
            Game.GameTime += FrameMilliseconds;
        }

        /// <summary>The control counts as just pressed during the next frame.</summary>
        public void Press(eInputType control) => pressed = control;

        /// <summary>Unloads the script, as the host does: raises its Aborted.</summary>
        public void Abort() => script.RaiseAborted();

        public void Kill(Ped ped) => ped.IsAlive = false;
        public void Hogtie(Ped ped) => ped.IsHogtied = true;

        public IEnumerable<Entity> Entities => World.Entities.Values;
        public IEnumerable<Blip> Blips => World.Blips;
        /// <summary>Every subtitle shown so far, in order.</summary>
        public IReadOnlyList<string> Subtitles => Screen.Shown;
        public bool LawDisabled => LAW.LawDisabled;
        public bool DisturbanceCrimesDisabled => LAW.DisturbanceCrimesDisabled;
        public int WantedLevelClears => PLAYER.WantedLevelClears;
    }
}
