/*
 * Plays the Opportunities script through the host. xUnit makes a new instance for each test, and
 * its Host clears the shared static world and clock. The first frame then lets the script place
 * its posts. Tests drive the player only by moving him, pressing the jump control and letting game
 * time pass, each followed by frames, and read the outcome from subtitles, entities, blips and the
 * law counters. Because crime spots and kinds are rolled at random, helpers find the lockbox by
 * position and the criminal, victim and money clip by model name or by being the only other ped.
 */
using System.Linq;
using RDR2;
using RDR2.Math;
using Xunit;

namespace Opportunities.Tests
{
    /// <summary>
    /// Each test loads the script as the game's host does and plays it through the stand-in's host
    /// side: frames, the jump key and the player's moves. The crimes' spots and types are rolled at
    /// random, so the tests find the criminal and the victim in the world.
    /// </summary>
    public class JobTests
    {
        private const string StartPrompt = "Press ~INPUT_JUMP~ to start the job.";
        private const string Patrol = "Patrol around and be on the lookout for crime.";
        /// <summary>
        /// The first post's blip sits exactly here; the other nine blips are only expected within
        /// 0.2 of a lockbox.
        /// </summary>
        private static readonly Vector3 FirstPostStart = new Vector3(-2341f, -2394f, 62f);
        // The lockbox of the post whose spots are all robberies, and of the post at boxpann.
        private static readonly Vector3 RobberyPost = new Vector3(2514.31f, -1324.99f, 48.29f);
        private static readonly Vector3 AnnPost = new Vector3(2914.72f, 1318f, 44.53f);

        private readonly Host host = new Host(new Opportunities());

        public JobTests()
        {
            host.Frame();
        }

        private static Ped Player => Game.Player.Character;
        private string LastSubtitle => host.Subtitles.Last();
        /// <summary>
        /// Matches within 0.01 of the point; Single fails the test unless exactly one prop is
        /// there.
        /// </summary>
        private Prop Lockbox(Vector3 at) => host.Entities.OfType<Prop>().Single(p => p.Position.DistanceTo(at) < 0.01f);
        /// <summary>
        /// Told apart by its model name; null between crimes, and SingleOrDefault throws if two
        /// stand at once.
        /// </summary>
        private Ped Criminal => host.Entities.OfType<Ped>().SingleOrDefault(p => p.Model.Name == "A_M_M_BynRoughTravellers_01");
        private bool PedsGone => host.Entities.OfType<Ped>().All(p => p == Player);

        private void Goto(Vector3 position)
        {
            Player.Position = position;
            host.Frame();
        }

        private void Jump()
        {
            // The press counts only in the next frame, so that frame runs at once.
            host.Press((eInputType)0xD9D0E1C0);
            host.Frame();
        }

        private void Pass(int ms)
        {
            // With only frames moving the clock, Pass(3100) runs 194 frames of 16 ms and ends 3104
            // ms on.
            int end = Game.GameTime + ms;
            while (Game.GameTime < end)
            {
                host.Frame();
            }
        }

        /// <summary>Starts a patrol standing 2 units from the post's lockbox, then steps 10 away from it.</summary>
        private Vector3 StartPatrol(Vector3 post)
        {
            // The spot 2 units along X is returned so a test can walk back to it to quit.
            Vector3 spot = post + new Vector3(2f, 0, 0);
            Goto(spot);
            Jump();
            Goto(post + new Vector3(10f, 0, 0));
            return spot;
        }

        /// <summary>Runs frames until a live criminal stands in the world, 31 s at most.</summary>
        private Ped AwaitCrime()
        {
            // 31 s is a second past the longest delay of 30 s; a dead or hogtied criminal from the
            // last crime is waited past until a live one appears.
            int end = Game.GameTime + 31000;
            while (Game.GameTime < end && (Criminal == null || Criminal.IsDead || Criminal.IsHogtied))
            {
                host.Frame();
            }
            Assert.True(Criminal.IsAlive && !Criminal.IsHogtied, "no crime appeared");
            return Criminal;
        }

        private Prop MoneyClip(Prop lockbox) => host.Entities.OfType<Prop>().SingleOrDefault(p => p.Model.Name == "s_inv_moneyclip01x" && p.AttachedTo == lockbox);

        [Fact]
        public void FirstTickPlacesTheTenPosts()
        {
            var boxes = host.Entities.OfType<Prop>().Where(p => p.Model.Name == "s_lootablemoneybox").ToList();
            Assert.Equal(10, boxes.Count);
            Assert.All(boxes, b => Assert.True(b.IsFrozen));
            var blips = host.Blips.ToList();
            Assert.Equal(10, blips.Count);
            Assert.All(blips, b => Assert.Equal(("Police Job", eBlipSprite.Question), (b.Label, b.Sprite)));
            // Distance 0, not merely near: the first blip is at FirstPostStart itself.
            Assert.Equal(0f, blips[0].Position.DistanceTo(FirstPostStart));
            Assert.All(blips.Skip(1), b => Assert.Contains(boxes, x => x.Position.DistanceTo(b.Position) < 0.2f));
        }

        [Fact]
        public void JumpAtAPostStartsAPatrol()
        {
            // 3.8 units off still shows the start prompt; JumpAwayFromEveryPostStartsNothing finds
            // none at 4.
            Goto(FirstPostStart + new Vector3(3.8f, 0, 0));
            Assert.Equal(StartPrompt, LastSubtitle);
            Jump();
            Assert.Equal(Patrol, LastSubtitle);
            // The law flags are checked one frame after the jump, and no criminal stands yet.
            host.Frame();
            Assert.True(host.LawDisabled && host.DisturbanceCrimesDisabled);
            Assert.Null(Criminal);
        }

        [Fact]
        public void ACrimeAppearsAtThePost15To30SecondsLater()
        {
            StartPatrol(RobberyPost);
            int queued = Game.GameTime;
            // Nothing may appear in the first 14800 ms; the loop below then allows until 30000 ms
            // after the jump.
            Pass(14800);
            Assert.Null(Criminal);
            while (Criminal == null && Game.GameTime < queued + 30000)
            {
                host.Frame();
            }
            Ped criminal = Criminal;
            Assert.True(criminal.Position.DistanceTo(RobberyPost) < 300f);
            Assert.Equal((WeaponHash)0x169F59F7, criminal.Weapons.Current);
            Assert.Contains(host.Blips, b => b.Entity == criminal && b.Type == BlipType.Lootable);
            Ped victim = host.Entities.OfType<Ped>().Single(p => p != Player && p != criminal);
            Assert.Equal(("HandsUp", "AimAt", victim), (victim.Task.Current, criminal.Task.Current, criminal.Task.Target));
            Assert.Equal("Investigate the disturbance.", LastSubtitle);
            Assert.True(Game.Player.IgnoredByEveryone);
        }

        [Fact]
        public void StoppingCrimesScoresAndPaysAtTheLockbox()
        {
            StartPatrol(RobberyPost);
            Ped criminal = AwaitCrime();
            Ped victim = host.Entities.OfType<Ped>().Single(p => p != Player && p != criminal);
            // Reaching the criminal makes him flee from the player and the victim flee from him.
            Goto(criminal.Position);
            Assert.Equal(("Flee", Player), (criminal.Task.Current, criminal.Task.Target));
            Assert.Equal(("Flee", criminal), (victim.Task.Current, victim.Task.Target));
            host.Frame();
            Assert.Equal("Stop the crime.", LastSubtitle);
            // A hogtie is 2 points, not above two, so the lockbox stays empty below.
            host.Hogtie(criminal);
            host.Frame();
            host.Frame();
            Assert.Equal("Points added.", LastSubtitle);
            Prop lockbox = Lockbox(RobberyPost);
            Assert.Null(MoneyClip(lockbox));
            // Waits out the pause after scoring before the patrol text returns.
            Pass(3100);
            Assert.Equal(Patrol, LastSubtitle);

            // A kill adds 1 to the hogtie's 2, giving 3, above two, so money is added and a clip
            // hangs 0.06 above the lockbox.
            host.Kill(AwaitCrime());
            host.Frame();
            host.Frame();
            Assert.Equal(new[] { "Points added.", "Money added." }, host.Subtitles.Skip(host.Subtitles.Count - 2));
            Prop clip = MoneyClip(lockbox);
            Assert.True(clip.Position.DistanceTo(lockbox.Position + new Vector3(0, 0, 0.06f)) < 0.001f);
            Pass(3100);
            Assert.Equal(Patrol, LastSubtitle);
            Assert.True(AwaitCrime().Position.DistanceTo(RobberyPost) < 300f);
        }

        [Fact]
        public void JumpAtTheQuitSpotEndsThePatrol()
        {
            Vector3 quitSpot = StartPatrol(RobberyPost);
            AwaitCrime();
            Goto(quitSpot);
            Assert.Contains("Press ~INPUT_JUMP~ to quit the job.", host.Subtitles.Skip(host.Subtitles.Count - 2));
            Jump();
            // Quitting shows 'Quitting..' and then the start prompt, as the player still stands at
            // the post.
            Assert.Equal(new[] { "Quitting..", StartPrompt }, host.Subtitles.Skip(host.Subtitles.Count - 2));
            Assert.True(PedsGone);
            host.Frame();
            Assert.False(host.LawDisabled || host.DisturbanceCrimesDisabled);
            Jump();
            Assert.Equal(Patrol, LastSubtitle);
        }

        [Fact]
        public void GoingBeyond300UnitsAbandonsTheJob()
        {
            StartPatrol(RobberyPost);
            AwaitCrime();
            // 305 units along Y is past the 300 units the job allows.
            Goto(RobberyPost + new Vector3(0, 305f, 0));
            Assert.Equal("You abandoned your job.", LastSubtitle);
            Assert.True(PedsGone);
            host.Frame();
            Assert.False(host.LawDisabled || host.DisturbanceCrimesDisabled);
            // Back at the post the start prompt shows, so the job can be taken again.
            Goto(RobberyPost);
            Assert.Equal(StartPrompt, LastSubtitle);
        }

        [Fact]
        public void UnloadingRestoresTheLawAndDeletesThePeds()
        {
            StartPatrol(RobberyPost);
            AwaitCrime();
            int clears = host.WantedLevelClears;
            host.Abort();
            Assert.False(host.LawDisabled || host.DisturbanceCrimesDisabled);
            // Unloading clears the wanted level exactly once more.
            Assert.Equal(clears + 1, host.WantedLevelClears);
            Assert.True(PedsGone);
        }

        // The rules the jobs rest on.

        [Fact]
        public void KillsScoreOnePointEachAndPayOnlyAboveTwo()
        {
            StartPatrol(RobberyPost);
            Prop lockbox = Lockbox(RobberyPost);
            // Kills 1 and 2 leave 1 and 2 points and no clip; kill 3 makes 3, the first total
            // above two.
            for (int kill = 1; kill <= 3; kill++)
            {
                host.Kill(AwaitCrime());
                host.Frame();
                host.Frame();
                Assert.Equal(kill == 3, MoneyClip(lockbox) != null);
                Pass(3100);
            }
        }

        [Fact]
        public void HogtiesScoreTwoPointsEach()
        {
            StartPatrol(RobberyPost);
            // Hogtie 1 makes 2 points and no clip; hogtie 2 makes 4, which pays.
            for (int hogtie = 1; hogtie <= 2; hogtie++)
            {
                Ped criminal = AwaitCrime();
                Goto(criminal.Position);
                host.Hogtie(criminal);
                host.Frame();
                host.Frame();
                Assert.Equal(hogtie == 2, MoneyClip(Lockbox(RobberyPost)) != null);
                Pass(3100);
            }
        }

        [Fact]
        public void JumpAwayFromEveryPostStartsNothing()
        {
            Goto(FirstPostStart + new Vector3(4f, 0, 0));
            Jump();
            // 31 s is past the longest crime delay, so any patrol would have shown a crime.
            Pass(31000);
            Assert.Empty(host.Subtitles);
            Assert.Null(Criminal);
            Assert.False(host.LawDisabled);
        }

        [Fact]
        public void EveryCrimeOfThePostAtBoxpannLiesWithinTheAbandonRadius()
        {
            StartPatrol(AnnPost);
            // 60 rolls sample the post's random spots; each criminal must stand within 300 units
            // of the lockbox.
            for (int crime = 0; crime < 60; crime++)
            {
                Ped criminal = AwaitCrime();
                Assert.True(criminal.Position.DistanceTo(AnnPost) < 300f);
                host.Kill(criminal);
                Pass(3200);
            }
        }
    }
}
