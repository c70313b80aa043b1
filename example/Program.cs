// Does the game host's part for trying the script: it creates Opportunities.Opportunities as the
// host does, runs its frames, moves and acts for the player from commands typed one a line, and
// unloads the script at the end. It runs on the stand-in of the game's script API in stubs/.
using System;
using System.Globalization;
using System.Linq;
using RDR2;
using RDR2.Math;

namespace Example
{
    internal static class Program
    {
        /// <summary>
        /// Printed after any line Run rejects: an empty line, an unknown word, a wrong count of
        /// numbers, a number that fails to parse, or a handle that names no ped.
        /// </summary>
        private const string Usage = "usage: goto X Y Z | jump | wait MS | look | kill H | hogtie H | unload";
        private static Host host;
        /// <summary>
        /// Index into host.Subtitles of the first one not printed yet; the list only grows, so each
        /// subtitle prints once.
        /// </summary>
        private static int subtitlesPrinted;

        private static void Main()
        {
            host = new Host(new Opportunities.Opportunities());
            // One frame before the first command runs the script's first Tick, so an immediate
            // look shows what it placed.
            Frame();
            string line;
            // End of input ends the loop just as unload does, and in both cases Abort runs below.
            while ((line = Console.ReadLine()) != null && line.Trim() != "unload")
            {
                if (!Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                {
                    Console.WriteLine(Usage);
                }
            }
            // Raises the script's Aborted before the counts are read, so they show the state the
            // script left behind.
            host.Abort();
            Console.WriteLine("law disabled: {0}, disturbance crimes disabled: {1}, wanted level cleared {2} times",
                host.LawDisabled, host.DisturbanceCrimesDisabled, host.WantedLevelClears);
            var peds = host.Entities.OfType<Ped>().Where(p => p != Game.Player.Character).ToList();
            Console.WriteLine("peds left: {0}", peds.Count);
            peds.ForEach(Print);
        }

        private static bool Run(string[] words)
        {
            if (words.Length == 0)
            {
                return false;
            }
            string command = words[0];
            // Every word after the first must be a number: 'goto 1 2.5 3' gives 1, 2.5 and 3,
            // while 'goto a 2 3' stops in the loop and prints usage.
            float[] numbers = new float[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
            {
                if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]))
                {
                    return false;
                }
            }
            switch (command)
            {
                // The when guards send a known word with the wrong count, such as 'goto 1 2', on
                // to return false.
                case "goto" when numbers.Length == 3:
                    Game.Player.Character.Position = new Vector3(numbers[0], numbers[1], numbers[2]);
                    Frame();
                    return true;
                case "jump" when numbers.Length == 0:
                    // Press only marks the control; it counts as just pressed in the next frame,
                    // which this Frame runs.
                    host.Press((eInputType)0xD9D0E1C0);
                    Frame();
                    return true;
                case "wait" when numbers.Length == 1:
                    // Frames move the clock 16 ms each, so 'wait 100' from time 0 runs frames at 0
                    // through 96 and stops at 112 when only frames move the clock; 'wait 0' runs
                    // none.
                    int end = Game.GameTime + (int)numbers[0];
                    while (Game.GameTime < end)
                    {
                        Frame();
                    }
                    return true;
                case "look" when numbers.Length == 0:
                    Look();
                    return true;
                case "kill" when numbers.Length == 1:
                case "hogtie" when numbers.Length == 1:
                    // The number is truncated to a handle; a handle that names no entity, or names
                    // a prop, prints usage.
                    if (!(host.Entities.FirstOrDefault(e => e.Handle == (int)numbers[0]) is Ped ped))
                    {
                        return false;
                    }
                    if (command == "kill")
                    {
                        host.Kill(ped);
                    }
                    else
                    {
                        host.Hogtie(ped);
                    }
                    // The frame after lets the script react to the death or hogtie and show its
                    // subtitles.
                    Frame();
                    return true;
            }
            return false;
        }

        /// <summary>Runs one frame and prints each subtitle the script showed in it.</summary>
        private static void Frame()
        {
            host.Frame();
            // DisplaySubtitle drops a repeat of the last text, so a prompt shown every frame
            // prints once.
            while (subtitlesPrinted < host.Subtitles.Count)
            {
                Console.WriteLine("> " + host.Subtitles[subtitlesPrinted++]);
            }
        }

        private static void Look()
        {
            Console.WriteLine("player {0} at {1}, law disabled: {2}, ignored by everyone: {3}", Game.Player.Character.Handle,
                Game.Player.Character.Position, host.LawDisabled, Game.Player.IgnoredByEveryone);
            foreach (Blip blip in host.Blips)
            {
                Console.WriteLine("blip {0} at {1}", blip.Label ?? blip.Type.ToString(), blip.Position);
            }
            foreach (Entity entity in host.Entities.Where(e => e != Game.Player.Character))
            {
                Print(entity);
            }
        }

        private static void Print(Entity entity)
        {
            string state = "";
            if (entity is Ped ped)
            {
                // Hogtied is tested first, so a hogtied ped reads hogtied whether alive or dead.
                state = (ped.IsHogtied ? "hogtied" : ped.IsAlive ? "alive" : "dead") + ", task " + (ped.Task.Current ?? "none")
                    + (ped.Task.Target == null ? "" : " at " + ped.Task.Target.Handle);
            }
            else if (entity.AttachedTo != null)
            {
                state = "attached to " + entity.AttachedTo.Handle;
            }
            // Every entity that is not a Ped, vehicles included, is printed as prop.
            Console.WriteLine("{0} {1} {2} at {3} {4}", entity is Ped ? "ped" : "prop", entity.Handle, entity.Model.Name, entity.Position, state);
        }
    }
}
