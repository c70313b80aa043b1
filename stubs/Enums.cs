// Stand-in for the game's script API: the enumerations the script names. Only the members it uses
// are listed; the others it reaches by casting a number.
namespace RDR2
{
    public enum eInputType : uint
    {
    }

    public enum eBlipSprite
    {
        Question,
    }

    public enum BlipType
    {
        Radius,
        Lootable,
    }

    public enum eFleeStyle
    {
        OffMesh,
    }

    public enum ePedScriptConfigFlags
    {
    }

    public enum eFiringPattern
    {
    }

    public enum WeaponHash
    {
    }

    public enum VehicleHash
    {
    }
}
