/// <summary>
/// The backdrop's light: the ambient colour is raised while a screen asks for it.
/// </summary>
public class LightCullMask : SingletonUnity<LightCullMask>
{
    public bool isAmbientOpen = false;

    public void SetAmbientColor(bool open)
    {
        isAmbientOpen = open;
    }
}
