/*
 * Clears the active thought's wallpaper by passing null. It is enabled only when the base
 * conditions hold and a wallpaper is already set.
 */
using System;

namespace WelreLio.Desktop.Actions;
[Action("Thought.RemoveDynamicWallpaper")]
public class RemoveDynamicWallpaperAction : DynamicWallpaperActionBase
{
    public override bool IsEnabled(ActionParameters parameters) =>
        base.IsEnabled(parameters) && HasWallpaper();

    protected override void DoIt(ActionParameters parameters)
    {
        BrainAction.Brain.SetWallpaper(BrainAction.ActiveThought.Id, null);
    }
}
