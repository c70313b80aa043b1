// Stand-in for the game's script API: the things that stand in the world, and the models they are made from.
using System.Collections.Generic;
using RDR2.Math;

namespace RDR2
{
    public class Entity
    {
        internal Entity(Model model, Vector3 position, Vector3 rotation)
        {
            Model = model;
            Position = position;
            Rotation = rotation;
        }

        /// <summary>The world's number for this entity: unique and above 0.</summary>
        public int Handle { get; internal set; }
        public Model Model { get; }
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public bool IsVisible { get; set; } = true;
        public float LodDistance { get; set; }
        /// <summary>Set by ENTITY.FREEZE_ENTITY_POSITION.</summary>
        public bool IsFrozen { get; internal set; }
        /// <summary>The entity this one was attached to, or null.</summary>
        public Entity AttachedTo { get; private set; }

        /// <summary>Takes the parent's position and keeps to it.</summary>
        public void AttachTo(Entity parent)
        {
            AttachedTo = parent;
            Position = parent.Position;
        }

        public Blip AddBlip(BlipType type)
        {
            return World.AddBlip(new Blip(type, Position, this));
        }

        /// <summary>Removes the entity, and the blips that follow it, from the world.</summary>
        public void Delete()
        {
            World.Remove(this);
        }

        /// <summary>The handle; a null entity is 0, which no entity has.</summary>
        public static explicit operator int(Entity entity)
        {
            return entity == null ? 0 : entity.Handle;
        }
    }

    public sealed class Prop : Entity
    {
        internal Prop(Model model, Vector3 position, Vector3 rotation) : base(model, position, rotation)
        {
        }
    }

    public sealed class Vehicle : Entity
    {
        internal Vehicle(Model model, Vector3 position) : base(model, position, new Vector3())
        {
        }
    }

    public sealed class Ped : Entity
    {
        private readonly Dictionary<ePedScriptConfigFlags, bool> configFlags = new Dictionary<ePedScriptConfigFlags, bool>();

        internal Ped(Model model, Vector3 position, float heading) : base(model, position, new Vector3(0, 0, heading))
        {
        }

        public PedTasks Task { get; } = new PedTasks();
        public PedWeapons Weapons { get; } = new PedWeapons();
        /// <summary>True until the host kills the ped.</summary>
        public bool IsAlive { get; internal set; } = true;
        public bool IsDead => !IsAlive;
        /// <summary>False until the host hogties the ped.</summary>
        public bool IsHogtied { get; internal set; }
        public bool IsCarryingSomething => false;
        /// <summary>The outfit preset it wears; -1 for a random outfit.</summary>
        public int Outfit { get; internal set; }
        public float Speed { get; set; }
        public int RelationshipGroup { get; set; }
        public bool CanBeTargetted { get; set; }
        public bool CanBeDamaged { get; set; }
        // Kept by the PED natives.
        public int FleeAttributes { get; internal set; }
        public bool BlocksNonTemporaryEvents { get; internal set; }
        public bool TargettableByPlayer { get; internal set; }

        public void RandomizeOutfit()
        {
            Outfit = -1;
        }

        public void SetConfigFlag(ePedScriptConfigFlags flag, bool value)
        {
            configFlags[flag] = value;
        }
    }

    /// <summary>A ped's current task: what it does and at whom. A new task replaces the last.</summary>
    public sealed class PedTasks
    {
        public string Current { get; private set; }
        public Ped Target { get; private set; }

        private void Set(string task, Ped target)
        {
            Current = task;
            Target = target;
        }

        public void Flee(Ped from, int duration, eFleeStyle style) => Set(nameof(Flee), from);
        public void LookAt(Ped ped, int duration) => Set(nameof(LookAt), ped);
        public void TurnTo(Ped ped, int duration) => Set(nameof(TurnTo), ped);
        public void HandsUp(int duration, Ped facing, int timeToFace) => Set(nameof(HandsUp), facing);
        public void AimAt(Ped target, int duration) => Set(nameof(AimAt), target);
        public void ShootAt(Ped target, int duration, eFiringPattern pattern) => Set(nameof(ShootAt), target);
    }

    /// <summary>The weapons a ped carries, with their ammunition, and the one in its hands.</summary>
    public sealed class PedWeapons
    {
        private readonly Dictionary<WeaponHash, int> ammo = new Dictionary<WeaponHash, int>();

        /// <summary>The weapon in hand, or null.</summary>
        public WeaponHash? Current { get; private set; }

        public void Give(WeaponHash weapon, int rounds)
        {
            ammo.TryGetValue(weapon, out int had);
            ammo[weapon] = had + rounds;
        }

        public void Select(WeaponHash weapon)
        {
            if (ammo.ContainsKey(weapon))
            {
                Current = weapon;
            }
        }

        public void RemoveAll()
        {
            ammo.Clear();
            Current = null;
        }
    }

    /// <summary>A map marker, at a point or following an entity.</summary>
    public sealed class Blip
    {
        private readonly Vector3 position;

        internal Blip(BlipType type, Vector3 position, Entity entity)
        {
            Type = type;
            this.position = position;
            Entity = entity;
        }

        public int Handle { get; internal set; }
        public BlipType Type { get; }
        public string Label { get; set; }
        public eBlipSprite Sprite { get; set; }
        /// <summary>The entity it follows, or null.</summary>
        public Entity Entity { get; }
        public Vector3 Position => Entity == null ? position : Entity.Position;

        public bool Exists()
        {
            return World.Blips.Contains(this);
        }

        public void Delete()
        {
            World.Blips.Remove(this);
        }
    }

    public sealed class Model
    {
        public Model(string name)
        {
            Name = name;
            Hash = HashOf(name);
        }

        public string Name { get; }
        /// <summary>The engine's name hash.</summary>
        public int Hash { get; }
        public bool IsValid => !string.IsNullOrEmpty(Name);
        public bool IsInCdImage => IsValid;
        public bool IsLoaded { get; private set; }

        public void Request(int timeout)
        {
            IsLoaded = IsValid;
        }

        /// <summary>Jenkins' one-at-a-time hash over the lower-cased name.</summary>
        internal static int HashOf(string name)
        {
            uint hash = 0;
            foreach (char c in (name ?? "").ToLowerInvariant())
            {
                hash += c;
                hash += hash << 10;
                hash ^= hash >> 6;
            }
            hash += hash << 3;
            hash ^= hash >> 11;
            hash += hash << 15;
            return unchecked((int)hash);
        }
    }
}
