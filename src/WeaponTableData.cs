/// <summary>
/// A weapon of the table: BaseData is its row, CurrentData the data the store shows and sells.
/// </summary>
public class WeaponTableData
{
    public WeaponData BaseData;
    public WeaponData CurrentData;

    public WeaponTableData(WeaponData data)
    {
        BaseData = data;
        CurrentData = data;
    }

    public override string ToString()
    {
        return BaseData.weaponDisplayName;
    }
}
