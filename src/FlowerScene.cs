/*
 * Runs a scene's per-frame work and registers the models it needs before they are used. Update
 * passes each call on to five members in a fixed order. A static constructor fills the
 * PreloadedModel fields once, before the class is first used, by pairing a file name with a model
 * looked up by index in the app bundle registry. These fields are assigned in a static
 * constructor, so they are static and every instance shares them.
 */
using Uno;
using Uno.Collections;
using Uno.Scenes;
using Uno.Platform;
using Lorsara.WowFactory;
using Uno.Content.Models;
using Uno.Scenes.Designer;
using MiveLix;
public partial class FlowerScene: Scene, IUpdate
{
    /// <summary>
    /// This method is virtual, so a subclass that overrides it without calling this version stops
    /// all five member updates. The calls run one after another in the order listed, and each
    /// finishes before the next starts.
    /// </summary>
    public virtual void Update()
    {
        WowFactory1.Update();
        Animation1.Update();
        GrowingStuff1.Update();
        GrowingStuff2.Update();
        Shaker1.Update();
    }
    /// <summary>
    /// Runs once for the type, before its first use. Every line follows one pattern: look up a
    /// registry entry by index, cast it to Model, pass it with a file name to
    /// PreloadedResources.Add, and store the result in its own field.
    /// </summary>
    static FlowerScene()
    {
        // The cast is direct, so a registry entry that is not a Model throws here rather than
        // leaving the field null. plank.FBX at index 13 appears nine times in this list, and each
        // time it goes through a separate Add call.
        PreloadedModel903 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel904 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        // Each file name keeps one index throughout the list: Crystal03 is 11 both times and
        // rock01 is 9 both times. Changing the index for a name therefore means changing every
        // line that uses that name.
        PreloadedModel905 = PreloadedResources.Add<Model>("Crystal01.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(15));
        PreloadedModel906 = PreloadedResources.Add<Model>("Crystal02.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(14));
        PreloadedModel907 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel908 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel909 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel910 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel911 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel912 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        PreloadedModel913 = PreloadedResources.Add<Model>("plank.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(13));
        // GroundPlane.FBX appears only once, so PreloadedModel914 is the only field that takes
        // index 12.
        PreloadedModel914 = PreloadedResources.Add<Model>("GroundPlane.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(12));
        PreloadedModel915 = PreloadedResources.Add<Model>("Crystal03.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(11));
        PreloadedModel916 = PreloadedResources.Add<Model>("Crystal03.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(11));
        PreloadedModel917 = PreloadedResources.Add<Model>("leaf.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(10));
        PreloadedModel918 = PreloadedResources.Add<Model>("rock01.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(9));
        PreloadedModel919 = PreloadedResources.Add<Model>("rock01.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(9));
        PreloadedModel920 = PreloadedResources.Add<Model>("rock02.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(8));
        PreloadedModel921 = PreloadedResources.Add<Model>("drop.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(7));
        // From here to the end of the constructor, 24 consecutive fields, PreloadedModel922
        // through PreloadedModel945, all take Wall.FBX at index 6.
        PreloadedModel922 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel923 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel924 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel925 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel926 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel927 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel928 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel929 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel930 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel931 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel932 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel933 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel934 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel935 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel936 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel937 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel938 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel939 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel940 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel941 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel942 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel943 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        PreloadedModel944 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
        // This is the last registration. The field numbers run without gaps from 903 to 945, so
        // the constructor assigns 43 fields, and any field added to the class but not assigned
        // here keeps its default value.
        PreloadedModel945 = PreloadedResources.Add<Model>("Wall.FBX", (global::Uno.Content.Models.Model)Uno.Platform.AppBundleRegistry.Get(6));
    }
}
