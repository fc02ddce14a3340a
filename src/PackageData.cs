/// <summary>
/// A row of the package table: a paid package of the app store.
/// </summary>
public class PackageData
{
    public string packageName;

    public override string ToString()
    {
        return packageName;
    }
}
