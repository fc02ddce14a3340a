/// <summary>
/// A row of the weapon table: guns, vehicles (ORV) and night vision (TVG), their prices, lock
/// and stats.
/// </summary>
public class WeaponData
{
    /// <summary>
    /// The store's classes come first: a class index is cast to this type.
    /// </summary>
    public enum WeaponType
    {
        Rifle,
        Shotgun,
        ORV,
        TVG,
    }

    public enum MagazineType
    {
        External,
        Internal,
    }

    public enum TypeMotion
    {
        Normal,
        Bolt,
    }

    public string tableName;
    public string weaponName;
    public string weaponDisplayName;
    public WeaponType weaponType;
    public int cost;
    public int cost2;
    public float discountAmount;
    public string unlockRegion;
    public int unlockMedal;
    public string description;
    public string rankRegion;
    public float shock;
    public float frequency;
    public bool inWater;
    public float batteryLife;
    public float PutOnTime;
    public int maxDamage;
    public int damage;
    public float Shake;
    public float maxPower;
    public int magazineCapacity;
    public MagazineType magazinType;
    public float loadStartTime;
    public float loadLoopTime;
    public float loadEndTime;
    public float rechamberTime;
    public float loadSpeed;
    public float Quality;
    public TypeMotion weaponAction;
}
