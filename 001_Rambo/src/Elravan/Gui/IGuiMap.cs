namespace Elravan.Gui
{
    using System;

    /// <summary>
    /// Names the Resources prefab of each controller type and of the modal background.
    /// </summary>
    public interface IGuiMap
    {
        string GetPrefabName<T>() where T : GuiControllerBase;

        string GetPrefabName(Type guiType);

        string GetModalPrefabName();
    }
}
