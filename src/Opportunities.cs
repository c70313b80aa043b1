/*
 * Runs a patrol side job for the player. On the first tick it places ten frozen money lockboxes
 * with map blips, and standing at one and pressing the jump control starts a patrol tied to that
 * post. nightpatrol picks a random spot from the post's table, queuecrime stores it with a 15 to
 * 30 second timer, and when that timer passes OnTick calls spawncrime, which spawns an armed
 * criminal (plus a hands-up victim for type 1) and sets policejob to 1. OnTick then moves
 * policejob through investigate, stop, scoring and a 3 second pause before queuing the next crime
 * at the same post. Killing the criminal scores 1 point and hogtying scores 2, and more than 2
 * points attaches a money clip to the post's lockbox. While a patrol runs, law response is
 * switched off, and pedlist, proplist and bliplist collect what OnShutdown deletes.
 */
using RDR2;
using RDR2.Math;
using RDR2.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Font = RDR2.UI.Font;
using RDR2.Native;

namespace Opportunities
{
    /// <summary>
    /// The host raises Tick on the 1 ms interval set in the constructor. Nearly all state lives in
    /// fields that are read and written across ticks, so the integer switch fields work as small
    /// state machines. For each of those that starts at -1, that value leaves its switch idle.
    /// </summary>
    public class Opportunities : Script
    {
        /// <summary>
        /// OnTick handles only value 0, where the one-time setup runs. After that the field stays
        /// at 1 unless checkifinarea or spawnboat change it.
        /// </summary>
        private int mainswitch = 0;
        /// <summary>
        /// Separate handles from the posted lockboxes. box1 is the centre of the no-law zone switch
        /// and is deleted on shutdown if it was set.
        /// </summary>
        private Prop box1, box2;
        private Blip loot1blip;
        /// <summary>
        /// The point stored by checkifinarea at which spawnboat creates the vehicle.
        /// </summary>
        private Vector3 spawnlocation;
        private bool proceding = false;
        /// <summary>
        /// spawnholdup sets this to 2 once both holdup peds exist, and the getridoflastped switch
        /// waits for that value before deleting the previous peds.
        /// </summary>
        private int blkp = -1;
        /// <summary>
        /// -1 leaves the 300-unit abandon check off. queuecrime sets 0 to arm it, and quitting or
        /// abandoning sets it back to -1.
        /// </summary>
        private int screwup = -1;
        /// <summary>
        /// True from the moment a patrol starts until it is quit or abandoned. beginnightpatrol
        /// shows no start prompt while it is set, so only one patrol runs at a time.
        /// </summary>
        private bool inpatrol = false;
        private int debugcount = 0;
        /// <summary>
        /// Every ped spawned through spawnmiscped or spawnholdup is added here and none is ever
        /// removed. deletepedlist and OnShutdown therefore walk the whole history and skip handles
        /// that no longer exist.
        /// </summary>
        List<Ped> pedlist = new List<Ped>();
        /// <summary>
        /// Holds a GameTime stamp. Case 3 of policejob writes it and case 4 waits until 3000 ms
        /// past it; checkifinarea also stamps it.
        /// </summary>
        int timerb;
        private int timeforbadguytogetawayswitcher = -1;
        private int disablewantedareaswitch = -1;
        private Vehicle vehboat;
        /// <summary>
        /// With 0, OnTick sets IgnoredByEveryone on every tick. With 1, it clears the flag once and
        /// parks the field at -1, so the flag stays off until something sets 0 again.
        /// </summary>
        private int ignore = -1;
        /// <summary>
        /// When 0, each tick checks for the player's death. On death it cancels the pending
        /// follow-up switches, lets the player be noticed again, pauses 5 seconds, deletes every
        /// ped in pedlist and parks at -1.
        /// </summary>
        private int deathswitch = -1;
        /// <summary>
        /// Two-stage victim cleanup. At 0 goodped is told to flee and drptime is stamped; at 1
        /// goodped is deleted 9000 ms later unless it died first.
        /// </summary>
        private int deleterandps = -1;
        private int randint;
        private int getridoflastped = -1;
        private Prop boxbstraw, boxbbla;
        private int sellan = -1;
        List<Prop> proplist = new List<Prop>();
        List<Blip> bliplist = new List<Blip>();
        private Vector3 startlocation;
        private int sellstuffswitch = -1;
        /// <summary>
        /// The criminal and victim of the current crime. spawncrime deletes both before it spawns
        /// new ones, so only one crime's pair is live at a time.
        /// </summary>
        private Ped badped, goodped;
        private int randint2;
        private string goodmodel;
        private int tumblnight = -1;
        /// <summary>
        /// Picks which site table spawntown1on1 draws from; only values 1 to 5 have sites.
        /// </summary>
        private int zone, randtime;
        private int armanight = -1;
        private int randomattack = 0;
        /// <summary>
        /// Score toward the next payout: +1 when the criminal dies and +2 when it is hogtied. It is
        /// reset when a patrol starts and after each payout, but not when a patrol ends.
        /// </summary>
        private int points;
        private int pcheck;
        private bool reachedcrime;
        private bool isrobberym;
        private int saintnight = -1;
        private int strawnight = -1;
        private int ambientgangtrig = 0;
        /// <summary>
        /// spawnholdup sets this to the criminal's position. The patrol flow measures distances
        /// from crimepos instead.
        /// </summary>
        private Vector3 crimelocation;
        private Prop boxbrho, boxbman;
        /// <summary>
        /// Base GameTime and random extra used by the getaway switch. The criminal flees once
        /// GameTime passes their sum.
        /// </summary>
        private int badguytimer;
        private int randomgetawaybadtime;
        private int randint3;
        private Prop boxd3, boxd4;
        private int policejob = -1;
        List<Prop> lootlist = new List<Prop>();
        private Vector3 noncoparea;
        private int randomgun;
        /// <summary>
        /// Heading and type (1 or 2) saved by queuecrime, for spawncrime to use when the timer
        /// fires.
        /// </summary>
        private float crimeheading;
        private int crimetype;
        /// <summary>
        /// True only during the short teardown in quitnightpatrol or in the abandon branch. While
        /// it is set, OnTick's crime block, beginnightpatrol, nightpatrol and spawncrime all return
        /// without doing anything.
        /// </summary>
        private bool quitingjob = false;
        private int drptime;
        /// <summary>
        /// Set by queuecrime. It is cleared when the crime spawns or when the patrol ends, so a
        /// pending timer is dropped on quit.
        /// </summary>
        private bool policejobtimer = false;
        private Ped previousbadped;
        private Ped previousdeadped;
        private Ped anima;
        private int lastprop;
        private Prop boxd1, armatrolbox, boxbmcf, boxbval, tempprop, boxd2, boxbtumb, boxd6, boxd7, boxd5, boxbem, boxbsaint, boxbsaint2, boxbane, boxbvan;
        /// <summary>
        /// Set by beginnightpatrol after its one-second pause, and cleared by both ways of ending a
        /// patrol.
        /// </summary>
        private bool quitavailablepj = false;
        private int valen;
        private Ped carranima;
        private int randomcount;
        /// <summary>
        /// Position of the queued or current crime. queuecrime writes it, and spawncrime writes it
        /// again.
        /// </summary>
        private Vector3 crimepos;
        private string badmodel;
        private Prop boxbhen;
        /// <summary>
        /// Selects the model branch in spawncrime; nightpatrol sets it to 1 for every post.
        /// </summary>
        private int crimemodeltype;
        private bool lawenabled = true;
        /// <summary>
        /// The player's position when the patrol started. It is the centre for both the 3.9-unit
        /// quit prompt and the 300-unit abandon radius.
        /// </summary>
        private Vector3 quitjobpos;
        /// <summary>
        /// Index of the spot nightpatrol last picked in its post table; lastcrimelocation2 holds
        /// the one before it. Both are reset to -1 at patrol start.
        /// </summary>
        private int lastcrimelocation;
        private int lastcrimelocation2;
        private Prop boxpmcf;
        private int randcrimetimer;
        private int pointstoadd;
        /// <summary>
        /// The lockbox of the post the patrol started from. Case 3 attaches payouts to it, and case
        /// 4 maps it back to the post number so the next crime is queued there.
        /// </summary>
        private Prop addmoneybox;
        private int handsupaim;
        private int handsupshot;
        Prop boxptmb, boxpstr, boxprho, boxpann, boxpvan, boxpval, boxpsai, boxpbla;
        /// <summary>
        /// The ped most recently created by spawnmiscped. Callers read it straight after the call.
        /// </summary>
        private Ped temped;
        private int bsl;
        private int gsl;
        /// <summary>
        /// Index in pedlist of the ped spawnmiscped just added. It is read immediately as
        /// pedlist[lastped].
        /// </summary>
        private int lastped;

        /// <summary>
        /// Wires the three host events. Interval = 1 asks for ticks as often as the host allows.
        /// The prompts rely on IsControlJustPressed, which is true only on the frame of the press.
        /// </summary>
        public Opportunities()
        {
            Aborted += OnShutdown;
            KeyDown += onKeyDown;
            Tick += OnTick;
            Interval = 1;
        }
        /// <summary>
        /// Each tick runs several independent switches in a fixed order: one-time setup, the law
        /// latch for an active patrol, the policejob state machine (skipped while quitting), then
        /// the cleanup and wanted-level switches. A Wait inside any branch holds the rest of the
        /// tick until it returns, so later switches run later in that tick, not alongside it.
        /// </summary>
        private void OnTick(object sender, EventArgs evt)
        {
           // mainswitch starts at 0, so this setup runs once on the first tick and then sets
           // mainswitch to 1. spawnprop leaves lastprop pointing at the prop it just added. Each
           // proplist[lastprop] read therefore has to come directly after its own spawnprop call.
           // If a model fails to load, lastprop still holds the previous index, and the field gets
           // the earlier box.
           switch (mainswitch)
            {
                case 0:
                    // The first post's blip sits at a fixed point about 17 units from its lockbox,
                    // and case 0 below triggers on that same point. Every other blip is placed on
                    // its box's coordinates.
                    spawnblip(new Vector3(-2341f, -2394f, 62f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(-2327.68f, -2404.76f, 63.64f), new Vector3(0, 0, 0));
                    boxpmcf = proplist[lastprop];
                    spawnprop("s_lootablemoneybox", new Vector3(-178.51f, 647.26f, 113.27f), new Vector3(0, 0, 70f));
                    boxpval = proplist[lastprop];
                    spawnblip(new Vector3(-178.51f, 647.26f, 113.37f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(-3729.18f, -2615.25f, -13.5f), new Vector3(0, 0, -170f));
                    armatrolbox = proplist[lastprop];
                    spawnblip(new Vector3(-3729.18f, -2615.25f, -13.5f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(-5531.91f, -2935.56f, -1.92f), new Vector3(0, 0, 0));
                    boxptmb = proplist[lastprop];
                    spawnblip(new Vector3(-5531.91f, -2935.56f, -1.92f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(-1806.49f, -355.39f, 163.89f), new Vector3(0, 0, 70f));
                    boxpstr = proplist[lastprop];
                    spawnblip(new Vector3(-1806.49f, -355.39f, 163.89f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(1356.63f, -1309.61f, 76.76f), new Vector3(0, 0, -100f));
                    boxprho = proplist[lastprop];
                    spawnblip(new Vector3(1356.63f, -1309.61f, 76.76f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(2914.72f, 1318f, 44.53f), new Vector3(0, 0, 64f));
                    boxpann = proplist[lastprop];
                    spawnblip(new Vector3(2914.72f, 1318f, 44.53f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(2993.69f, 571.69f, 44.13f), new Vector3(0, 0, 102f));
                    boxpvan = proplist[lastprop];
                    spawnblip(new Vector3(2993.69f, 571.69f, 44.13f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(2514.31f, -1324.99f, 48.29f), new Vector3(0, 0, -180f));
                    boxpsai = proplist[lastprop];
                    spawnblip(new Vector3(2514.31f, -1324.99f, 48.29f), eBlipSprite.Question, "Police Job");
                    spawnprop("s_lootablemoneybox", new Vector3(-756.45f, -1272.95f, 43.83f), new Vector3(0, 0, 88f));
                    boxpbla = proplist[lastprop];
                    spawnblip(new Vector3(-756.45f, -1272.95f, 43.83f), eBlipSprite.Question, "Police Job");
                    // The 2220 ms pause holds this first tick before policejob = 0 turns on the
                    // post proximity checks.
                    Wait(2220);
                    policejob = 0;
                    mainswitch=1;
                    break;
            }
            if(policejob > 0)
            {
               
            }

            // quitavailablepj is true only while a patrol is running. lawenabled acts as a one-shot
            // latch, so the law-disable calls are made once on entry and reversed once on exit,
            // not repeated every tick.
            if (quitavailablepj == true)
            {
                if(lawenabled == true)
                {
                    LAW._SET_LAW_DISABLED(true);
                    LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, true);
                    lawenabled = false;
                }
                // Each tick within 3.9 units of the start point shows the quit prompt.
                // quitnightpatrol acts only when the jump control is pressed on that frame.
                if (Game.Player.Character.Position.DistanceTo(quitjobpos) < 3.9f)
                {
                    quitnightpatrol();
                }
            }
            else
            {
                if (lawenabled == false)
                {
                    lawenabled = true;
                    LAW._SET_LAW_DISABLED(false);
                    LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, false);
                }
            }
            // This if covers only the crime timer and the policejob switch. The cleanup switches
            // after it run even during a quit teardown.
            if (quitingjob == false)
            {
                if(policejobtimer == true)
                {
                    // randcrimetimer is an absolute GameTime value in milliseconds, set by
                    // queuecrime. For example, GameTime 100000 plus a random 15000 to 30000
                    // gives a spawn time between 115000 and 130000. policejobtimer is cleared
                    // right after the spawn, so each timer produces only one crime.
                    if (Game.GameTime > randcrimetimer)
                    {
                        spawncrime(crimepos, crimeheading, crimetype);
                        policejobtimer = false;
                    }
                }
                switch (policejob)
                {
                    case 0:
                        // Unlike the other posts, the first post is matched against the fixed blip
                        // point, not boxpmcf.Position. If posts overlap, several ifs can call
                        // beginnightpatrol on the same tick, but the first press sets inpatrol, so
                        // the later calls start nothing. While a patrol waits for its first crime,
                        // policejob is still 0, and inpatrol suppresses the prompt.
                        if (Game.Player.Character.Position.DistanceTo(new Vector3(-2341f, -2394f, 62f)) < 3.9f)
                        {
                            beginnightpatrol(boxpmcf);
                        }
                        if (Game.Player.Character.Position.DistanceTo(armatrolbox.Position) < 3.9f)
                        {
                            beginnightpatrol(armatrolbox);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxptmb.Position) < 3.9f)
                        {
                            beginnightpatrol(boxptmb);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxpstr.Position) < 3.9f)
                        {
                            beginnightpatrol(boxpstr);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxpval.Position) < 3.9f)
                        {
                            beginnightpatrol(boxpval);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxprho.Position) < 3.9f)
                        {
                            beginnightpatrol(boxprho);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxpann.Position) < 3.9f)
                        {
                            beginnightpatrol(boxpann);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxpvan.Position) < 3.9f)
                        {
                            beginnightpatrol(boxpvan);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxpsai.Position) < 3.9f)
                        {
                            beginnightpatrol(boxpsai);
                        }
                        if (Game.Player.Character.Position.DistanceTo(boxpbla.Position) < 3.9f)
                        {
                            beginnightpatrol(boxpbla);
                        }
                        break;

                    // Runs every tick while the player heads to the crime. Within 15.9 units of
                    // crimepos, the victim (if it still exists and is alive) flees from the
                    // criminal, the criminal flees from the player, and the job moves to stage 2.
                    // A criminal already dead before that scores 1 and goes straight to scoring.
                    case 1:
                        ignore = 0;
                        Screen.DisplaySubtitle("Investigate the disturbance.");
                        if (badped.IsAlive == true)
                        {
                            if (Game.Player.Character.Position.DistanceTo(crimepos) < 15.9f)
                            {
                                if (ENTITY.DOES_ENTITY_EXIST((int)goodped) == true)
                                {
                                    if (goodped.IsAlive == true)
                                    {
                                        goodped.Task.Flee(badped, -1, eFleeStyle.OffMesh);
                                    }
                                }
                                if (badped.IsAlive == true)
                                {
                                    badped.Task.Flee(Game.Player.Character, -1, eFleeStyle.OffMesh);
                                    policejob = 2;
                                }
                            }
                        }
                        else
                        {
                            points+=1;
                            policejob = 3;
                        }
                        break;

                    case 2:

                        Screen.DisplaySubtitle("Stop the crime.");

                        // Both checks run on the same tick. If both are true, points gain 3 and
                        // policejob is set to 3 twice.
                        if (badped.IsAlive == false)
                        {
                            points+=1;
                            policejob = 3;
                        }
                        if (badped.IsHogtied == true)
                        {
                            points+=2;
                            policejob = 3;
                        }
                        break;

                    // Runs for one tick only. Points carry over between crimes, so the payout
                    // comes on the crime that pushes the total above 2. For example, a kill then a
                    // hogtie gives 1 + 2 = 3, paid on the second crime; three kills give 3, paid
                    // on the third. On a payout tick the "Money added." subtitle replaces "Points
                    // added.".
                    case 3:
                        timerb = Game.GameTime;
                        Screen.DisplaySubtitle("Points added.");
                        if (points > 2)
                        {
                            Screen.DisplaySubtitle("Money added.");
                            // spawnpropnolist sets tempprop, and the next lines use that handle.
                            // The money clip is added to proplist afterwards, so that it is
                            // deleted on shutdown with the lockboxes.
                            spawnpropnolist("s_inv_moneyclip01x", addmoneybox.Position, addmoneybox.Rotation);
                            proplist.Add(tempprop);
                            tempprop.AttachTo(addmoneybox);
                            tempprop.IsVisible = true;
                            // After AttachTo, this position is applied to the prop directly,
                            // moving it 0.06 up from the box.
                            // The box itself is left unchanged.
                            tempprop.Position = addmoneybox.Position + new Vector3(0f, 0, 0.06f);
                           
                            points = 0;
                        }
                        // Stage 4 holds the 3000 ms pause measured from the timerb stamp above.
                        policejob = 4;
                        break;

                    case 4:
                        if (Game.GameTime > timerb + 3000)
                        {
                            ignore = 1;
                            Screen.DisplaySubtitle("Patrol around and be on the lookout for crime.");
                            // This lockbox-to-post table must match the one in beginnightpatrol,
                            // so that the next crime is drawn from the same post's spot table.
                            if (addmoneybox == armatrolbox)
                            {
                                nightpatrol(armatrolbox, 10);
                            }
                            if (addmoneybox == boxpmcf)
                            {
                                nightpatrol(boxpmcf, 1);
                            }
                            if (addmoneybox == boxptmb)
                            {
                                nightpatrol(boxptmb, 2);
                            }
                            if (addmoneybox == boxpstr)
                            {
                                nightpatrol(boxpstr, 3);
                            }
                            if (addmoneybox == boxpval)
                            {
                                nightpatrol(boxpval, 4);
                            }
                            if (addmoneybox == boxprho)
                            {
                                nightpatrol(boxprho, 5);
                            }
                            if (addmoneybox == boxpann)
                            {
                                nightpatrol(boxpann, 6);
                            }
                            if (addmoneybox == boxpvan)
                            {
                                nightpatrol(boxpvan, 7);
                            }
                            if (addmoneybox == boxpsai)
                            {
                                nightpatrol(boxpsai, 8);
                            }
                            if (addmoneybox == boxpbla)
                            {
                                nightpatrol(boxpbla, 9);
                            }
                            // policejob = -1 leaves the main switch idle. The crime that
                            // nightpatrol just scheduled later sets it back to 1 through
                            // spawncrime.
                            policejob = -1;
                        }
                        break;
                }
                }
                switch (ambientgangtrig)
                {
                    case 0:
                        break;
                }
                switch (randomattack)
                {
                    case 0:
                        break;
                }
                switch (getridoflastped)
                {
                    // When armed with 0, this waits until spawnholdup has set blkp to 2. It then
                    // deletes the previous criminal, and the previous dead ped if that still
                    // exists, and parks at -1.
                    case 0:
                        if (blkp == 2)
                        {
                            getridoflastped = -1;
                            previousbadped.Delete();
                            if (ENTITY.DOES_ENTITY_EXIST((int)previousdeadped) == true)
                            {
                                previousdeadped.Delete();
                            }
                        }
                        break;
                }
                switch (deleterandps)
                {
                    case 0:
                        goodped.Task.Flee(badped, -1, eFleeStyle.OffMesh);
                        drptime = Game.GameTime;
                        deleterandps = 1;
                        break;

                    case 1:
                        // A dead victim is left in place and only the switch stops. A living one
                        // is deleted after 9000 ms: a flee order at GameTime 50000 leads to
                        // deletion on the first tick after 59000.
                        if (goodped.IsDead == true)
                        {
                            deleterandps = -1;
                        }
                        if (Game.GameTime > drptime + 9000)
                        {
                            goodped.Delete();
                            deleterandps = -1;
                        }
                        break;
                }
                switch (deathswitch)
                {
                    case 0:
                        if (Game.Player.Character.IsDead == true)
                        {
                            deleterandps = -1;
                            screwup = -1;
                            timeforbadguytogetawayswitcher = -1;
                            ignore = 1;
                            // The 5000 ms Wait holds this script before the spawned peds are
                            // deleted. The patrol fields themselves, such as quitavailablepj and
                            // policejob, are not changed here.
                            Wait(5000);
                            deletepedlist();
                            deathswitch = -1;
                        }
                        break;
                }

                switch (ignore)
                {
                    //Disable the players wanted aura
                    case 0:
                        Game.Player.IgnoredByEveryone = true;
                        break;
                    //Enable the players wanted aura
                    case 1:
                        Game.Player.IgnoredByEveryone = false;
                        ignore = -1;
                        break;
                }

                switch (disablewantedareaswitch)
                {
                    // Case 0 sets up a no-law zone around box1, but only when no law incident is
                    // active. Case 1 keeps law off and the wanted level cleared while the player
                    // stays within 3.9 units of that spot. On leaving it, case 1 restores
                    // everything and goes back to case 0.
                    case 0:
                        if (Game.Player.Character.Position.DistanceTo(box1.Position) < 3.9f)
                        {
                            if (LAW.IS_LAW_INCIDENT_ACTIVE((int)Game.Player) == false)
                            {
                                ignore = 0;
                                noncoparea = box1.Position;
                                LAW._SET_LAW_DISABLED(true);
                                LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, true);
                                PLAYER.CLEAR_PLAYER_WANTED_LEVEL((int)Game.Player);
                                disablewantedareaswitch = 1;
                            }
                        }
                        break;

                    case 1:
                        if (Game.Player.Character.Position.DistanceTo(noncoparea) < 3.9f)
                        {
                            LAW._SET_LAW_DISABLED(true);
                            LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, true);
                            PLAYER.CLEAR_PLAYER_WANTED_LEVEL((int)Game.Player);
                        }
                        // Both comparisons are strict, so at exactly 3.9 units neither branch runs
                        // on that tick.
                        if (Game.Player.Character.Position.DistanceTo(noncoparea) > 3.9f)
                        {
                            ignore = 1;
                            LAW._SET_LAW_DISABLED(false);
                            LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, false);
                            PLAYER.CLEAR_PLAYER_WANTED_LEVEL((int)Game.Player);
                            disablewantedareaswitch = 0;
                        }
                        break;
                }

                // screwup is armed, set to 0, by queuecrime for every queued crime. Going
                // beyond 300 units from quitjobpos ends the patrol with the same teardown as
                // quitnightpatrol. Inside that radius, law and wanted level are suppressed again
                // on every tick.
                switch (screwup)
                {
                    case 0:
                        if (Game.Player.Character.Position.DistanceTo(quitjobpos) > 300f)
                        {
                            // Law is restored directly here. Setting quitavailablepj to false also
                            // lets the latch on the next tick see lawenabled as false and make the
                            // same restore calls once more.
                            Screen.DisplaySubtitle("You abandoned your job.");
                            LAW._SET_LAW_DISABLED(false);
                            LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, false);
                            PLAYER.CLEAR_PLAYER_WANTED_LEVEL((int)Game.Player);
                            ignore = 1;
                            screwup = -1;
                            quitavailablepj = false;
                            // quitingjob is held true across both 200 ms waits and cleared before
                            // policejob returns to 0, so the post checks start again on the next
                            // tick. points is not reset here; beginnightpatrol does that.
                            quitingjob = true;
                            Wait(200);
                            if(ENTITY.DOES_ENTITY_EXIST((int)badped) == true)
                            {
                                badped.Delete();
                            }
                            if (ENTITY.DOES_ENTITY_EXIST((int)goodped) == true)
                            {
                                goodped.Delete();
                            }
                            Wait(200);
                            quitingjob = false;
                            inpatrol = false;
                            policejobtimer = false;
                           policejob = 0;
                        }
                        else
                        {
                            LAW._SET_LAW_DISABLED(true);
                            LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, true);
                            PLAYER.CLEAR_PLAYER_WANTED_LEVEL((int)Game.Player);
                        }
                        break;
                }

                // This switch is never armed in this script: spawntown1on1 sets it to -1, and
                // nothing else here sets it to 0. When it is armed, the -2 value leaves it parked
                // and idle after it fires once.
                switch (timeforbadguytogetawayswitcher)
                {
                    case 0:
                        if (Game.GameTime > badguytimer + randomgetawaybadtime)
                        {
                            deleterandps = 0;
                            badped.Task.Flee(Game.Player.Character, -1, eFleeStyle.OffMesh);
                            timeforbadguytogetawayswitcher = -2;
                        }
                        break;
                }
            
        }

        private void onKeyDown(object sender, KeyEventArgs e)
        {
            
        }
        /// <summary>
        /// loot1blip is overwritten on every call. Only the most recently created blip stays in a
        /// field; every blip is also kept in bliplist so that shutdown can delete it.
        /// </summary>
        private void spawnblip(Vector3 c, eBlipSprite blipt, string name)
        {
            // Each blip is created as a radius blip and then given the sprite and label passed in.
            loot1blip = World.CreateBlip(c, BlipType.Radius);
            bliplist.Add(loot1blip);
            if (loot1blip.Exists() == true)
            {

            }
            loot1blip.Label = name;
            loot1blip.Sprite = blipt;
        }
        /// <summary>
        /// checkifinarea and spawnboat move mainswitch between 1 and 2, but OnTick only handles
        /// mainswitch == 0. Nothing calls these methods.
        /// </summary>
        private void checkifinarea(Vector3 c)
        {
            if (Game.Player.Character.Position.DistanceTo(c) < 30f)
            {
                Screen.DisplaySubtitle("Hold ~INPUT_JUMP~ to open boat menu.");
                // Uses the same control hash as the other jump prompts. timerb and spawnlocation
                // are stored for the boat spawn that mainswitch 2 stands for.
                if (Game.IsControlJustPressed((eInputType)0xD9D0E1C0))
                {
                    timerb = Game.GameTime;
                    spawnlocation = c;
                    mainswitch = 2;
                }
            }
        }

        private void spawnboat(VehicleHash v)
        {
            // Creates the vehicle at the spawnlocation stored by checkifinarea, then returns
            // mainswitch to 1.
            vehboat = World.CreateVehicle(v, spawnlocation);
            Screen.DisplaySubtitle(".");
            mainswitch = 1;
        }
        private void spawnprop(string model, Vector3 c, Vector3 rot)
        {
            // Request waits up to 10000 ms. If the model is invalid or not in the CD image,
            // nothing is created, and proplist and lastprop stay unchanged.
            Model hash = new Model(model);
            hash.Request(10000);
            if (hash.IsValid && hash.IsInCdImage)
            {
                while (!hash.IsLoaded) Wait(50);
                tempprop = World.CreateProp(hash, c, rot, false, false);
                Wait(100);
                // The prop is frozen in place, and its LOD distance of 900 keeps it drawn from far
                // away.
                ENTITY.FREEZE_ENTITY_POSITION((int)tempprop, true);
                tempprop.LodDistance = 900;
                proplist.Add(tempprop);
                // Setup adds the ten lockboxes first, so when all load, lastprop runs 0 to 9 in
                // call order: boxpmcf gets 0 and boxpbla gets 9.
                lastprop = proplist.IndexOf(tempprop);
            }
        }

        private void spawnpropnolist(string model, Vector3 c, Vector3 rot)
        {
            // Same load and freeze steps as spawnprop, without the 100 ms pause and without the
            // list add. The result exists only in tempprop, so if the model fails, the caller sees
            // the previous tempprop.
            Model hash = new Model(model);
            hash.Request(10000);
            if (hash.IsValid && hash.IsInCdImage)
            {
                while (!hash.IsLoaded) Wait(50);
                tempprop = World.CreateProp(hash, c, rot, false, false);
                ENTITY.FREEZE_ENTITY_POSITION((int)tempprop, true);
                tempprop.LodDistance = 900;
            }
        }

        /// <summary>
        /// Chooses a holdup site from the current zone's small table and spawns it through
        /// spawnholdup. Each entry gives the criminal's position and heading and a victim point,
        /// usually 2 units away. With zone 1 and a roll of 2, the criminal stands at (-755, -1306,
        /// 43) facing 13 degrees and the victim at (-755, -1304, 43), 2 units along Y. Nothing
        /// spawns when isrobbery is false or zone is outside 1 to 5.
        /// </summary>
        private void spawntown1on1(bool isrobbery)
        {
            // The getaway switch is disarmed first, so its case 0 cannot run against the new
            // criminal until something sets it to 0 again.
            timeforbadguytogetawayswitcher = -1;
            reachedcrime = false;
            isrobberym = isrobbery;
            if (zone == 1)
            {
                if (isrobbery == true)
                {
                    randint = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);
                    if (randint == 0)
                    {
                        spawnholdup(new Vector3(-807f, -1286f, 43f), 194f, new Vector3(-807, -1284f, 43f));
                    }
                    if (randint == 1)
                    {
                        spawnholdup(new Vector3(-792f, -1278f, 43f), 352f, new Vector3(-792, -1280f, 43f));
                    }
                    if (randint == 2)
                    {
                        spawnholdup(new Vector3(-755f, -1306f, 43f), 13f, new Vector3(-755, -1304f, 43f));
                    }
                    if (randint == 3)
                    {
                        spawnholdup(new Vector3(-824f, -1376f, 43f), 295f, new Vector3(-822, -1376f, 43f));
                    }
                }
            }
            if (zone == 2)
            {
                if (isrobbery == true)
                {
                    randint = MISC.GET_RANDOM_INT_IN_RANGE(1, 3);
                    if (randint == 1)
                    {
                        spawnholdup(new Vector3(-765f, -1370f, 43f), 352f, new Vector3(-762, -1371f, 43f));
                    }
                    if (randint == 2)
                    {
                        spawnholdup(new Vector3(-826f, -1358f, 43f), 13f, new Vector3(-824, -1358f, 43f));
                    }
                    if (randint == 3)
                    {
                        spawnholdup(new Vector3(-824f, -1376f, 43f), 295f, new Vector3(-822, -1376f, 43f));
                    }
                }
            }
            if (zone == 3)
            {
                if (isrobbery == true)
                {
                    randint = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);
                    if (randint == 1)
                    {
                        spawnholdup(new Vector3(-807f, -1286f, 43f), 194f, new Vector3(-807, -1284f, 43f));
                    }
                    if (randint == 2)
                    {
                        spawnholdup(new Vector3(-826f, -1358f, 43f), 13f, new Vector3(-824, -1358f, 43f));
                    }
                    if (randint == 3)
                    {
                        spawnholdup(new Vector3(-823f, -1305f, 43f), 295f, new Vector3(-822, -1304f, 43f));
                    }
                    if (randint == 0)
                    {
                        spawnholdup(new Vector3(-771f, -1301f, 43f), 295f, new Vector3(-170, -1299f, 43f));
                    }
                }
            }
            if (zone == 4)
            {
                if (isrobbery == true)
                {
                    randint = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);
                    if (randint == 1)
                    {
                        spawnholdup(new Vector3(-755f, -1306f, 43f), 13f, new Vector3(-755, -1304f, 43f));
                    }
                    if (randint == 2)
                    {
                        spawnholdup(new Vector3(-826f, -1358f, 43f), 13f, new Vector3(-824, -1358f, 43f));
                    }
                    if (randint == 3)
                    {
                        spawnholdup(new Vector3(-823f, -1305f, 43f), 295f, new Vector3(-822, -1304f, 43f));
                    }
                    if (randint == 0)
                    {
                        spawnholdup(new Vector3(-771f, -1301f, 43f), 295f, new Vector3(-170, -1299f, 43f));
                    }
                }
            }
            if (zone == 5)
            {
                if (isrobbery == true)
                {
                    randint = MISC.GET_RANDOM_INT_IN_RANGE(0, 5);
                    if (randint == 1)
                    {
                        spawnholdup(new Vector3(-755f, -1306f, 43f), 13f, new Vector3(-755, -1304f, 43f));
                    }
                    if (randint == 2)
                    {
                        spawnholdup(new Vector3(-826f, -1358f, 43f), 13f, new Vector3(-824, -1358f, 43f));
                    }
                    if (randint == 3)
                    {
                        spawnholdup(new Vector3(-823f, -1305f, 43f), 295f, new Vector3(-822, -1304f, 43f));
                    }
                    if (randint == 0)
                    {
                        spawnholdup(new Vector3(-771f, -1301f, 43f), 295f, new Vector3(-170, -1299f, 43f));
                    }
                    if (randint == 4)
                    {
                        spawnholdup(new Vector3(-765f, -1370f, 43f), 352f, new Vector3(-762, -1371f, 43f));
                    }
                    if (randint == 5)
                    {
                        spawnholdup(new Vector3(-792f, -1278f, 43f), 352f, new Vector3(-792, -1280f, 43f));
                    }
                }
            }
        }
        /// <summary>
        /// Spawns a holdup directly, without spawnmiscped. The criminal gets a weapon, a blip and a
        /// random outfit; the victim faces the criminal with hands up while the criminal aims. Both
        /// peds are added to pedlist and blkp is set to 2 only when both were created. If the
        /// victim model fails, the criminal is left spawned in badped but not in pedlist.
        /// </summary>
        private void spawnholdup(Vector3 criminalpos, float heading, Vector3 vicpos)
        {
            randomgun = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);
            ignore = 0;
            crimelocation = criminalpos;
            randint2 = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);
            if (randint2 == 0)
            {
                goodmodel = "A_M_M_BlWTownfolk_01";
            }
            if (randint2 == 1)
            {
                goodmodel = "A_M_M_BlWUpperClass_01";
            }
            if (randint2 == 2)
            {
                goodmodel = "A_F_M_BlWTownfolk_01";
            }
            if (randint2 == 3)
            {
                goodmodel = "A_F_M_BlWUpperClass_01";
            }
            Model hash = new Model("A_M_M_BynRoughTravellers_01");
            hash.Request(10000);
            if (hash.IsValid && hash.IsInCdImage)
            {
                // Unlike spawnmiscped, this does not loop on IsLoaded before CreatePed.
                badped = World.CreatePed(hash, criminalpos, heading);
                Wait(300);
                
                badped.Weapons.Give((WeaponHash)0x169F59F7, 900);
                badped.RandomizeOutfit();
                badped.AddBlip(BlipType.Lootable);
                badped.Speed = 0.6f;
                badped.SetConfigFlag((ePedScriptConfigFlags)467, true);
                Wait(300);
                Model hash2 = new Model(goodmodel);
                hash2.Request(10000);
                if (hash2.IsValid && hash2.IsInCdImage)
                {

                    goodped = World.CreatePed(hash2, vicpos, 194f);
                    Wait(300);
                    goodped.RandomizeOutfit();
                    // The victim is turned toward the criminal before the hands-up task, with a
                    // 300 ms gap between the two.
                    goodped.Task.LookAt(badped,-1);
                    goodped.Task.TurnTo(badped, 5);
                    Wait(300);
                    goodped.Task.HandsUp(-1, null, -1);
                    badped.Task.AimAt(goodped, -1);
                    goodped.SetConfigFlag((ePedScriptConfigFlags)138, true);
                    Wait(100);
                    pedlist.Add(goodped);
                    pedlist.Add(badped);
                    // A second roll decides whether the criminal is also told to shoot at the
                    // victim; only a value above 5 triggers it.
                    randint2 = MISC.GET_RANDOM_INT_IN_RANGE(0, 6);
                    if (randint2 > 5)
                    {
                        badped.Task.ShootAt(goodped, 3, (eFiringPattern)0x5D60E4E0);
                        Wait(300);
                    }
                    blkp = 2;
                }
            }
        }
        /// <summary>
        /// On shutdown, the global law changes are reversed so they do not stay in effect after the
        /// script unloads. Then every ped in pedlist is removed, and the lockboxes, money clips and
        /// blips are deleted.
        /// </summary>
        private void OnShutdown(object sender, EventArgs e)
        {
            LAW._SET_LAW_DISABLED(false);
            LAW.SET_DISABLE_DISTURBANCE_CRIMES((int)Game.Player, false);
            PLAYER.CLEAR_PLAYER_WANTED_LEVEL((int)Game.Player);
            deletepedlist();
            foreach (Prop p in proplist)
            {
                if (ENTITY.DOES_ENTITY_EXIST((int)p) == true)
                {
                    p.Delete();
                }
            }
            foreach (Blip b in bliplist)
            {
                b.Delete();
            }
            // box1 is not among the setup props, so it may still be null here.
            if (box1 != null)
            {
                box1.Delete();
            }
        }
        /// <summary>
        /// The list is never cleared, so handles stay in it after deletion. The existence check
        /// keeps a later pass, or a ped listed twice, from being deleted again.
        /// </summary>
        private void deletepedlist()
        {
            foreach (Ped f in pedlist)
            {
                if (ENTITY.DOES_ENTITY_EXIST((int)f) == true)
                {
                    f.Delete();
                }
            }
        }

        /// <summary>
        /// Called every tick while the player is within 3.9 units of quitjobpos, the place where
        /// the patrol started, so the quit prompt appears at the post itself. A jump press runs the
        /// same teardown as the abandon branch in OnTick, but without the direct law calls. Law is
        /// restored by the lawenabled latch on the next tick.
        /// </summary>
        private void quitnightpatrol()
        {
            Screen.DisplaySubtitle("Press ~INPUT_JUMP~ to quit the job.");
            if (Game.IsControlJustPressed((eInputType)0xD9D0E1C0))
            {
                ignore = 1;
                screwup = -1;
                quitavailablepj = false;
                Screen.DisplaySubtitle("Quitting..");
                quitingjob = true;
                Wait(200);
                if (ENTITY.DOES_ENTITY_EXIST((int)badped) == true)
                {
                    badped.Delete();
                }
                if (ENTITY.DOES_ENTITY_EXIST((int)goodped) == true)
                {
                    goodped.Delete();
                }
                Wait(200);
                quitingjob = false;
                inpatrol = false;
                policejobtimer = false;
                // policejob 0 turns the post checks back on. points keeps its value until the next
                // patrol starts.
                policejob = 0;
            }
        }
        /// <summary>
        /// Called every tick the player is near a post while policejob is 0. It shows the start
        /// prompt only when no patrol is running and no quit is under way, and does the setup on
        /// the frame the jump control is pressed.
        /// </summary>
        private void beginnightpatrol(Prop lockbox)
        {
            if (quitingjob == false)
            {
                if (inpatrol == false)
                {
                    Screen.DisplaySubtitle("Press ~INPUT_JUMP~ to start the job.");
                    if (Game.IsControlJustPressed((eInputType)0xD9D0E1C0))
                    {

                        // lawenabled is forced to true here, so the first tick with quitavailablepj
                        // set applies the law-disable calls once.
                        lawenabled = true;
                        quitjobpos = Game.Player.Character.Position;
                        addmoneybox = lockbox;
                        // points and both last-spot fields start fresh for each patrol.
                        points = 0;
                        lastcrimelocation = -1;
                        lastcrimelocation2 = -1;
                        inpatrol = true;
                        reachedcrime = false;
                        Screen.DisplaySubtitle("Patrol around and be on the lookout for crime.");
                        // The start subtitle stays for 1000 ms before quitavailablepj turns on the
                        // quit prompt and law suppression.
                        Wait(1000);
                        quitavailablepj = true;
                        // At most one if matches when the ten lockbox fields hold distinct props.
                        // If two fields hold the same prop, each match calls nightpatrol, and the
                        // crime queued last wins, because queuecrime overwrites the stored crime.
                        if (lockbox == armatrolbox)
                        {
                            nightpatrol(armatrolbox, 10);
                        }
                        if (lockbox == boxpmcf)
                        {
                            nightpatrol(boxpmcf, 1);
                        }
                        if (lockbox == boxptmb)
                        {
                            nightpatrol(boxptmb, 2);
                        }
                        if (lockbox == boxpstr)
                        {
                            nightpatrol(boxpstr, 3);
                        }
                        if (lockbox == boxpval)
                        {
                            nightpatrol(boxpval, 4);
                        }
                        if (lockbox == boxprho)
                        {
                            nightpatrol(boxprho, 5);
                        }
                        if (lockbox == boxpann)
                        {
                            nightpatrol(boxpann, 6);
                        }
                        if (lockbox == boxpvan)
                        {
                            nightpatrol(boxpvan, 7);
                        }
                        if (lockbox == boxpsai)
                        {
                            nightpatrol(boxpsai, 8);
                        }
                        if (lockbox == boxpbla)
                        {
                            nightpatrol(boxpbla, 9);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The location number selects the spot table for a post: 1 to 9 for the posts created in
        /// setup and 10 for armatrolbox. Case 0 is never passed by any caller. Each spot
        /// also sets the crime type, 1 for a robbery with a victim and 2 for a lone criminal.
        /// </summary>
        private void nightpatrol(Prop lockbox, int location)
        {
            if (quitingjob == false)
            {
                // The previous spot index is copied before lastcrimelocation is overwritten below,
                // so the two fields hold the last two spots picked.
                lastcrimelocation2 = lastcrimelocation;
                switch (location)
                {
                    // Every spot in this table is type 2, so crimes at this post never spawn a
                    // victim.
                    case 1:
                        // Each case sets crimemodeltype to 1, which selects the second model
                        // branch in spawncrime.
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randyard = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        // The two waits pause this tick for 400 ms in total before the spot is
                        // queued.
                        Wait(100);
                        Wait(300);
                        // Each spot index maps to one queuecrime call. For example, a roll of 2
                        // here queues (-2426.393, -2441.084, 60.215) facing 295 degrees as a type
                        // 2 lone criminal.
                        switch (randyard)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-2422.243f, -2427.392f, 60.215f), 199f, 2);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-2414.557f, -2436.614f, 60.215f), 60f, 2);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-2426.393f, -2441.084f, 60.215f), 295f, 2);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-2416.401f, -2458.668f, 60.215f), 221f, 2);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-2410.401f, -2458.668f, 60.215f), 221f, 2);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-2460.984f, -2364.35f, 61.176f), 278f, 2);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-2429.655f, -2396.448f, 61.176f), 228f, 2);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-2410.625f, -2349.911f, -13.98144f), 311f, 2);
                                break;
                        }
                        break;

                    case 0:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randarmadillo = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randarmadillo)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-3691.656f, -2637.778f, -13.6658f), 229.7401f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-3673.811f, -2628.691f, -13.75198f), 356.0149f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-3672.639f, -2587.671f, -13.74013f), 305.806f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-3674.366f, -2553.966f, -13.6124f), 359.886f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-3624.451f, -2592.037f, -13.99565f), 187.1723f, 2);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-3648.871f, -2636.242f, -13.93069f), 84.70202f, 2);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-3605.882f, -2656.681f, -11.31848f), 45.11447f, 2);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-3705.879f, -2641.031f, -13.98144f), 237.7998f, 2);
                                break;
                        }
                        break;

                    // Spots 1 and 7 share the same point. Spots 3, 4 and 5 are robberies with a
                    // victim; the rest are lone criminals.
                    case 2:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randtmb = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randtmb)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-5456.667f, -2908.957f, 0.7368363f), 219f, 2);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-5426.97f, -2915.593f, 1.679939f), 72.54972f, 2);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-5504.12f, -2971.98f, -0.7586014f), 14.59567f, 2);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-5542.981f, -2948.99f, -1.318197f), 198.1456f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-5498.733f, -2890.851f, -4.7221f), 74.82272f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-5536.2f, -2882.697f, -4.473947f), 352.028f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-5486.667f, -2931.884f, -0.4569067f), 235.6062f, 2);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-5426.97f, -2915.593f, 1.679939f), 72.54972f, 2);
                                break;
                        }
                        break;

                    // Spots 0 and 5 are the same point, as are 3 and 6, so each of those points
                    // has two indexes. Only spot 7 is a lone criminal.
                    case 3:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randstraw = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randstraw)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-1810.355f, -429.3759f, 158.0296f), 335.3865f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-1814.552f, -379.1732f, 161.3802f), 92.43447f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-1788.745f, -393.644f, 160.2318f), 242.1339f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-1771.881f, -362.3922f, 160.3704f), 59.20446f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-1816.033f, -358.1633f, 162.0926f), 258.0741f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-1810.355f, -429.3759f, 158.0296f), 335.3865f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-1771.881f, -362.3922f, 160.3704f), 59.20446f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-1762.944f, -432.7927f, 155.227f), 53.53973f, 2);
                                break;
                        }
                        break;

                    // Only spot 0 is a lone criminal; every other spot here has a victim.
                    case 4:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randval = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randval)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-238.1461f, 664.9467f, 113.2899f), 70.07725f, 2);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-262.1111f, 748.5346f, 117.3293f), 109.8098f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-314.2469f, 754.2459f, 117.3672f), 105.4552f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-289.0548f, 769.6465f, 118.7003f), 133.0483f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-300.7897f, 816.3164f, 118.417f), 331.8742f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-257.1647f, 856.0131f, 123.0087f), 77.71346f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-329.6752f, 811.504f, 117.1332f), 182.1439f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-367.6172f, 755.0471f, 115.6961f), 151.2902f, 1);
                                break;
                        }
                        break;

                    // Spots 0 and 7 share a point, as do 2 and 6. Only spot 5 is a lone criminal.
                    case 5:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randrho = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randrho)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(1357.809f, -1293.706f, 76.67056f), 317.2347f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(1300.102f, -1330.552f, 77.17146f), 223.05f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(1331.019f, -1335.096f, 77.60619f), 177.884f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(1314.506f, -1362.21f, 77.98796f), 65.8935f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(1377.996f, -1295.505f, 76.93399f), 1.994052f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(1333.556f, -1292.271f, 80.23869f), 83.32409f, 2);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(1331.019f, -1335.096f, 77.60619f), 177.884f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(1357.809f, -1293.706f, 76.67056f), 317.2347f, 1);
                                break;
                        }
                        break;

                    // Spots 0 and 3 are the same point. Only spot 1 is a lone criminal.
                    case 6:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randann = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randann)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(2924.544f, 1360.145f, 44.60652f), 70.22f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(2954.641f, 1317.993f, 44.75607f), 64.25864f, 2);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(2944.002f, 1415.272f, 44.72999f), 333.9463f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(2924.544f, 1360.145f, 44.60652f), 70.22f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(2914.696f, 1400.798f, 53.97652f), 195.3105f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(3008.471f, 1391.611f, 41.80796f), 208.0862f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(2903.167f, 1444.713f, 57.6671f), 325.0577f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(3015.198f, 1345.744f, 42.64459f), 256.692f, 1);
                                break;
                        }
                        break;

                    // Spots 0 and 7 share a point, as do 1 and 6. Only spot 5 is a lone criminal.
                    case 7:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randvan = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randvan)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(2932.688f, 543.0654f, 45.16086f), 167.028f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(2937.727f, 503.3905f, 45.77224f), 182.9891f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(2954.66f, 457.3212f, 49.19406f), 273.1786f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(2985.274f, 499.708f, 42.04726f), 3.86537f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(2986.858f, 601.4098f, 42.1548f), 298.6222f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(3022.046f, 569.3276f, 44.72783f), 173.6022f, 2);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(2937.727f, 503.3905f, 45.77224f), 182.9891f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(2932.688f, 543.0654f, 45.16086f), 167.028f, 1);
                                break;
                        }
                        break;

                    // Every spot in this table is type 1, so each crime here comes with a victim.
                    case 8:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randsai = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randsai)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(2687.159f, -1191.212f, 52.9631f), 133.5697f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(2643.775f, -1179.866f, 53.30478f), 29.93525f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(2566.599f, -1186.963f, 53.91939f), 75.12982f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(2472.85f, -1198.095f, 48.27327f), 217.5069f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(2567.286f, -1312.682f, 49.09097f), 193.3765f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(2625.941f, -1381.978f, 46.1747f), 298.3027f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(2733.749f, -1256.965f, 49.78973f), 313.2056f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(2735.678f, -1220.047f, 49.61335f), 60.34127f, 1);
                                break;
                        }
                        break;

                    // Every spot in this table is type 1, so each crime here comes with a victim.
                    case 9:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randbla = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randbla)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-776.7299f, -1302.269f, 43.82888f), 167.0615f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-828.6655f, -1308.46f, 43.61845f), 95.59582f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-867.1309f, -1307.792f, 43.0123f), 60.59509f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-879.9211f, -1427.136f, 44.62048f), 240.6214f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-779.3781f, -1403.678f, 43.74357f), 252.371f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-769.8984f, -1373.904f, 43.59531f), 2.302059f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-732.7989f, -1242.776f, 44.73606f), 264.078f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-824.9937f, -1358.928f, 43.62946f), 10.55943f, 1);
                                break;
                        }
                        break;

                    // Every spot here is type 1, and spots 1 and 7 are the same point.
                    case 10:
                        crimemodeltype = 1;
                        randomcount = 7;
                        int randarm = MISC.GET_RANDOM_INT_IN_RANGE(0, 7);
                        Wait(100);
                        Wait(300);
                        switch (randarm)
                        {
                            case 0:
                                lastcrimelocation = 0;
                                queuecrime(new Vector3(-3688.422f, -2573.484f, -13.7301f), 73.6945f, 1);
                                break;

                            case 1:
                                lastcrimelocation = 1;
                                queuecrime(new Vector3(-3690.24f, -2639.462f, -13.65201f), 214.649f, 1);
                                break;

                            case 2:
                                lastcrimelocation = 2;
                                queuecrime(new Vector3(-3654.017f, -2638.805f, -13.89955f), 304.3595f, 1);
                                break;

                            case 3:
                                lastcrimelocation = 3;
                                queuecrime(new Vector3(-3601.972f, -2614.628f, -13.83559f), 320.8989f, 1);
                                break;

                            case 4:
                                lastcrimelocation = 4;
                                queuecrime(new Vector3(-3599.49f, -2660.039f, -11.03463f), 129.7488f, 1);
                                break;

                            case 5:
                                lastcrimelocation = 5;
                                queuecrime(new Vector3(-3647.367f, -2580.78f, -13.58654f), 36.56126f, 1);
                                break;

                            case 6:
                                lastcrimelocation = 6;
                                queuecrime(new Vector3(-3692.973f, -2533.608f, -13.85608f), 322.1459f, 1);
                                break;

                            case 7:
                                lastcrimelocation = 7;
                                queuecrime(new Vector3(-3690.24f, -2639.462f, -13.65201f), 214.649f, 1);
                                break;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Called by OnTick when the queued timer passes. It picks models and deletes the previous
        /// crime's peds. For type 1 it spawns a criminal and a victim, and for type 2 a lone
        /// criminal; both set crimepos and policejob = 1, so stage 1 of the tick takes over. Any
        /// other type spawns nothing and leaves policejob as it is.
        /// </summary>
        private void spawncrime(Vector3 pos, float heading, int type)
        {
            if (quitingjob == false)
            {
                // Both branches give the same models. nightpatrol always sets crimemodeltype to 1,
                // so after a patrol queues a crime the second branch is the one taken.
                if (crimemodeltype == 0)
                {
                    badmodel = "A_M_M_BynRoughTravellers_01";
                    // goodmodel is chosen from the randint2 value left over from the previous roll.
                    // A fresh value is rolled only after this, so each victim model depends on the
                    // previous crime's roll. If nothing has rolled yet, randint2 is 0.
                    if (randint2 == 0)
                    {
                        goodmodel = "A_M_M_BlWTownfolk_01";
                    }
                    if (randint2 == 1)
                    {
                        goodmodel = "A_M_M_BlWUpperClass_01";
                    }
                    if (randint2 == 2)
                    {
                        goodmodel = "A_F_M_BlWTownfolk_01";
                    }
                    if (randint2 == 3)
                    {
                        goodmodel = "A_F_M_BlWUpperClass_01";
                    }
                }
                if (crimemodeltype == 1)
                {
                    if (randint2 == 0)
                    {
                        goodmodel = "A_M_M_BlWTownfolk_01";
                    }
                    if (randint2 == 1)
                    {
                        goodmodel = "A_M_M_BlWUpperClass_01";
                    }
                    if (randint2 == 2)
                    {
                        goodmodel = "A_F_M_BlWTownfolk_01";
                    }
                    if (randint2 == 3)
                    {
                        goodmodel = "A_F_M_BlWUpperClass_01";
                    }
                    badmodel = "A_M_M_BynRoughTravellers_01";
                }
                // The previous pair is removed before the new one spawns, whether or not it was
                // resolved.
                if (ENTITY.DOES_ENTITY_EXIST((int)goodped) == true)
                {
                    goodped.Delete();
                }
                if (ENTITY.DOES_ENTITY_EXIST((int)badped) == true)
                {
                    badped.Delete();
                }
                randomgun = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);
                // With ignore = 0, every tick sets IgnoredByEveryone from here until case 4 sets
                // ignore to 1.
                ignore = 0;
                randint2 = MISC.GET_RANDOM_INT_IN_RANGE(0, 3);


                if (type == 1)
                {
                    // debg is a local false, so the numbered subtitles below show only if it is
                    // changed here.
                    bool debg = false;
                    if (debg == true)
                    {
                        Screen.DisplaySubtitle("0" + badmodel);
                    }
                    // spawnmiscped adds the new ped to pedlist and sets lastped to its index.
                    // badped is read through lastped immediately, before the next spawn overwrites
                    // it.
                    // Because spawnmiscped strips all weapons, the criminal's gun is given
                    // afterwards.
                    spawnmiscped(badmodel, pos, heading, -1);
                    Wait(1000);
                    if (debg == true)
                    {
                        Screen.DisplaySubtitle("1" + badmodel);
                    }
                    // If the model failed to load, lastped still holds the previous index, and
                    // badped becomes whatever old ped is stored there.
                    badped = pedlist[lastped];
                    badped.Weapons.Give((WeaponHash)0x169F59F7, 900);
                    badped.Weapons.Select((WeaponHash)0x169F59F7);
                    badped.RandomizeOutfit();
                    if (debg == true)
                    {
                        Screen.DisplaySubtitle("2" + badmodel);
                    }
                    badped.AddBlip(BlipType.Lootable);
                    badped.Speed = 0.6f;
                    badped.SetConfigFlag((ePedScriptConfigFlags)467, true);

                    // The victim stands 1 unit along X from the criminal. A criminal at (-776.73,
                    // -1302.27, 43.83) puts the victim at (-775.73, -1302.27, 43.83), facing 194
                    // degrees before TurnTo.
                    spawnmiscped(goodmodel, new Vector3(pos.X + 1f, pos.Y, pos.Z), 194f, -1);

                    // After the second spawn, temped and pedlist[lastped] are the same ped. For
                    // that reason the hostage setup below works on temped and goodped as the same
                    // victim.
                    goodped = pedlist[lastped];

                    temped.Task.LookAt(badped, -1);
                    temped.Task.TurnTo(badped, 5);
                    Wait(300);
                    temped.Task.HandsUp(-1, null, -1);
                    badped.Task.AimAt(goodped, -1);
                    temped.SetConfigFlag((ePedScriptConfigFlags)138, true);
                    Wait(100);
                    // Both peds are already in pedlist from spawnmiscped, so these adds list each
                    // of them a second time.
                    pedlist.Add (goodped);
                    pedlist.Add( badped);
                    // A roll above 5 has the criminal shoot at the victim and sets both hands-up
                    // values to 0. Otherwise handsupaim and handsupshot each get a roll from the
                    // same range.
                    randint2 = MISC.GET_RANDOM_INT_IN_RANGE(0, 6);
                    if (randint2 > 5)
                    {
                        badped.Task.ShootAt(goodped, 3, (eFiringPattern)0x5D60E4E0);
                        Wait(300);
                        handsupaim = 0;
                        handsupshot = 0;
                    }
                    else
                    {
                        handsupaim = MISC.GET_RANDOM_INT_IN_RANGE(0, 6);
                        handsupshot = MISC.GET_RANDOM_INT_IN_RANGE(0, 6);
                    }

                    // crimepos already holds this value from queuecrime. Stage 1 measures the
                    // 15.9-unit approach distance from it.
                    crimepos = pos;
                    Wait(100);
                    Screen.DisplaySubtitle("Investigate the disturbance.");

                    policejob = 1;
                }
                // Type 2 spawns only the criminal. goodped keeps the handle of the victim deleted
                // above, which is why stage 1 checks that goodped exists before giving it a flee
                // task.
                if (type == 2)
                {
                    spawnmiscped(badmodel, pos, heading, -1);

                    // Unlike type 1, there is no 1000 ms wait between the spawn and reading
                    // pedlist[lastped].
                    badped = pedlist[lastped];

                    badped.Weapons.Give((WeaponHash)0x169F59F7, 900);
                    badped.Weapons.Select((WeaponHash)0x169F59F7);
                    badped.RandomizeOutfit();
                    badped.AddBlip(BlipType.Lootable);
                    badped.Speed = 0.6f;
                    badped.SetConfigFlag((ePedScriptConfigFlags)467, true);
                    Wait(300);

                    crimepos = pos;
                        Wait(100);
                        Screen.DisplaySubtitle("Investigate the disturbance.");

                    policejob = 1;
                    
                }
            }
        }

        /// <summary>
        /// Clears the ped's flee attributes and blocks non-temporary events, so the ped keeps to
        /// script tasks instead of reacting to what happens around it. spawnmiscped applies this to
        /// every ped right after creating it.
        /// </summary>
        private void preventflee(Ped ped)
        {
            PED.SET_PED_FLEE_ATTRIBUTES((int)ped, 0, false);
            PED.SET_BLOCKING_OF_NON_TEMPORARY_EVENTS((int)ped, true);
        }

        /// <summary>
        /// Spawns a ped with script-controlled defaults: no weapons, flee disabled, targetable by
        /// the player, and placed in the "badder" relationship group. It is added to pedlist and
        /// lastped is set to its index. An outfitnum of -1 gives a random outfit, and 0 or higher
        /// applies that preset instead.
        /// </summary>
        private void spawnmiscped(string name, Vector3 pos, float head, int outfitnum)
        {

            Model hash = new Model(name);
            hash.Request(10000);
            if (hash.IsValid && hash.IsInCdImage)
            {
                while (!hash.IsLoaded) Wait(50);
                temped = World.CreatePed(hash, pos, head);
                preventflee(temped);

                // Only -1 and non-negative values are handled. Any other negative outfitnum leaves
                // the ped's default outfit.
                if (outfitnum > -1)
                {
                    PED._EQUIP_META_PED_OUTFIT_PRESET((int)temped, outfitnum, false);
                }
                if (outfitnum == -1)
                {
                    temped.RandomizeOutfit();
                }
                temped.Speed = 0.6f;
                // Every ped from this method, victims included, joins the same relationship group.
                temped.RelationshipGroup = MISC.GET_HASH_KEY("badder");
                temped.SetConfigFlag((ePedScriptConfigFlags)467, true);
                temped.Weapons.RemoveAll();
                temped.LodDistance = 900;
                temped.CanBeTargetted = true;
                temped.CanBeDamaged = true;
                // The ped is made targetable and damageable in general, and by the player in
                // particular, so the player can aim at and hogtie it.
                PED.SET_PED_CAN_BE_TARGETTED_BY_PLAYER((int)temped, (int)Game.Player, true);
                temped.SetConfigFlag((ePedScriptConfigFlags)307, true);
                pedlist.Add(temped);
                // IndexOf finds the ped just added; the caller reads it back through
                // pedlist[lastped] right away.
                lastped = pedlist.IndexOf(temped);
            }
        }

        /// <summary>
        /// This does not spawn anything. It saves the crime's position, heading and type and sets a
        /// random 15 to 30 second timer, after which OnTick calls spawncrime. It also arms the
        /// 300-unit abandon check.
        /// </summary>
        private void queuecrime(Vector3 pos, float heading, int type)
        {
            crimepos = pos;
            crimeheading = heading;
            crimetype = type;
            // GameTime is in milliseconds, so the offset puts the spawn 15 to 30 seconds ahead.
            randcrimetimer = Game.GameTime + MISC.GET_RANDOM_INT_IN_RANGE(15000, 30000);
            Wait(100);
            
            // screwup is armed on every queue, so the 300-unit check runs in the gap before the
            // crime spawns as well as during it.
            screwup = 0;
            policejobtimer = true;
        }
        /// <summary>
        /// Nothing calls this method. It puts the carried entity down at the player's
        /// feet and places a money clip at the given lockbox, the same way the patrol payout does.
        /// </summary>
        private void sellanimal(Prop lockbox)
        {
            if (Game.Player.Character.IsCarryingSomething == true)
            {
                Screen.DisplaySubtitle("Press ~INPUT_CONTEXT~ to sell animal.");
                // This prompt uses a different control hash from the jump prompts.
                if (Game.IsControlJustPressed((eInputType)1287709438))
                {
                    // The first carried entity is looked up from the player ped, its custom pickup
                    // radius is set to 0, and it is placed at the player's own position before the
                    // payout is spawned.
                    int carried = PED._GET_FIRST_ENTITY_PED_IS_CARRYING((int)Game.Player.Character);
                    ENTITY._SET_ENTITY_CUSTOM_PICKUP_RADIUS(carried, 0f);
                    TASK.TASK_PLACE_CARRIED_ENTITY_AT_COORD((int)Game.Player.Character, carried, Game.Player.Character.Position, 1f, 1);
                    Wait(500);
                    // The payout uses the same money clip model as stage 3 of the patrol, but it
                    // is not added to proplist, so shutdown does not delete it.
                    spawnpropnolist("s_inv_moneyclip01x", lockbox.Position, lockbox.Rotation);
                    tempprop.AttachTo(lockbox);
                    tempprop.IsVisible = true;
                    tempprop.Position = new Vector3(0f, 0, 0.06f);
                }
            }
        }
    }
}
