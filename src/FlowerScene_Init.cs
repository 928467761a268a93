/*
 * Builds the scene graph in the constructor. The player camera, the scene camera, the focus entity
 * and the WowFactory1 node sit at the top level. Lights, splines, growth effects, renderers, rocks
 * and sky go under WowFactory1.Children, and the title cards are added last at the top level.
 * Small helpers assemble entities from components, wrap the first mesh of a preloaded model and
 * fetch textures from AppBundleRegistry slots. Once every object exists, KeyTracks writes a
 * one-key start value into each track field by reflection. Only then is Animation1 created, handed
 * to MusicPlayer1 and played.
 */
using System.Reflection;
using Uno;
using Uno.Content.Models;
using Uno.Graphics;
using Uno.Platform;
using Uno.Scenes;
using Uno.Scenes.DefaultMaterials;
using Lorsara.WowFactory;
using MiveLix;

/// <summary>
/// The scene's instance set-up: creates the objects the scene's code reads and the parts those
/// need, joins them, and gives every animation track one key at time 0 that holds the value its
/// property has after construction.
/// </summary>
public partial class FlowerScene
{
    /// <summary>
    /// Grow reads Mesh4, Mesh5, Mesh10 and the four materials from fields rather than parameters,
    /// so those assignments must stay above the two GrowingStuff lines or the effects get nulls.
    /// </summary>
    public FlowerScene()
    {
        // The camera the player flies. It sits outside WowFactory1, which draws its children
        // several times a frame, so KeyboardMove1 moves it once a frame.
        Children.Add(Camera1 = Make(Camera1Transform = new Transform(), Camera1Camera = new Camera(45f, 1f, 1f, 800f), KeyboardMove1 = new KeyboardMove(), MouseTurn1 = new MouseTurn()));
        // SceneCamera's Camera3 and Transform12 are the first values KeyTracks keys (aspect, near
        // plane, field of view, rotation, position), while Camera1's parts get no tracks.
        Children.Add(SceneCamera = Make(Transform12 = new Transform(), Camera3 = new Camera(45f, 1f, 1f, 800f)));
        // Dof has only a transform; it becomes WowFactory1.Focus, and its Transform20.Position is
        // one of the keyed values.
        Children.Add(Dof = Make(Transform20 = new Transform()));
        Children.Add(WowFactory1 = new WowFactory());
        WowFactory1.Focus = Dof;
        WowFactory1.DOFEnabled = true;
        WowFactory1.GEnabled = true;
        WowFactory1.CCEnabled = true;
        WowFactory1.CCTexture = colorRamp = Texture(18);

        // Entities added through scene belong to WowFactory1; only the cameras, Dof, WowFactory1
        // itself and TextStuff1 sit in the scene's own Children.
        var scene = WowFactory1.Children;
        scene.Add(PointLight1 = Make(Transform2 = new Transform(), PointLight1PointLight = new PointLight()));
        scene.Add(PointLight3 = Make(Transform5 = new Transform(), PointLight3PointLight = new PointLight(), Flicker2 = new Flicker()));
        scene.Add(PointLight2_Copy = Make(Transform4_Copy = new Transform(), PointLight2PointLight_Copy = new PointLight(), Flicker1_Copy = new Flicker()));
        scene.Add(PointLight2 = Make(Transform4 = new Transform(), PointLight2PointLight = new PointLight(), Flicker1 = new Flicker()));
        scene.Add(PointLight22 = Make(Transform42 = new Transform(), PointLight2PointLight2 = new PointLight(), Flicker12 = new Flicker()));
        scene.Add(PointLight12 = Make(Transform24 = new Transform(), PointLight4PointLight = new PointLight()));
        // Only shadow-casting spot lights get light from the pipeline (ShadowMapLightRenderer).
        scene.Add(SpotLight1 = Make(Transform7 = new Transform(), SpotLight1SpotLight = new SpotLight { CastShadow = true }, Flicker3 = new Flicker()));
        // SpotLight12 and SpotLight13 have their colour, multiplier, extent and transform keyed in
        // KeyTracks, so the animation sets them, not these constructor values.
        scene.Add(SpotLight12 = Make(Transform29 = new Transform(), SpotLight2SpotLight = new SpotLight { CastShadow = true }));
        scene.Add(SpotLight13 = Make(Transform30 = new Transform(), SpotLight3SpotLight = new SpotLight { CastShadow = true }));

        // Spline has only a transform, and its points are child entities added in order from
        // Point1 to Point8; Spline2 below follows the same pattern, and both must exist before
        // Grow is handed them.
        scene.Add(Spline = Make(Transform15 = new Transform()));
        Spline.Children.Add(Spline1Point1 = Make(Transform16 = new Transform(), SplinePoint2SplinePoint = new SplinePoint()));
        Spline.Children.Add(Spline1Point2 = Make(Transform162 = new Transform(), SplinePoint2SplinePoint2 = new SplinePoint()));
        Spline.Children.Add(Spline1Point3 = Make(Transform163 = new Transform(), SplinePoint2SplinePoint3 = new SplinePoint()));
        Spline.Children.Add(Spline1Point4 = Make(Transform164 = new Transform(), SplinePoint2SplinePoint4 = new SplinePoint()));
        Spline.Children.Add(Spline1Point5 = Make(Transform165 = new Transform(), SplinePoint2SplinePoint6 = new SplinePoint()));
        Spline.Children.Add(Spline1Point6 = Make(Transform166 = new Transform(), SplinePoint2SplinePoint7 = new SplinePoint()));
        Spline.Children.Add(Spline1Point7 = Make(Transform167 = new Transform(), SplinePoint2SplinePoint8 = new SplinePoint()));
        Spline.Children.Add(Spline1Point8 = Make(Transform168 = new Transform(), SplinePoint2SplinePoint9 = new SplinePoint()));
        scene.Add(Spline2 = Make(Transform1 = new Transform()));
        Spline2.Children.Add(Spline2Point1 = Make(Transform3 = new Transform(), SplinePoint2SplinePoint5 = new SplinePoint()));
        Spline2.Children.Add(Spline2Point2 = Make(Transform17 = new Transform(), SplinePoint3SplinePoint = new SplinePoint()));
        Spline2.Children.Add(Spline2Point3 = Make(Transform18 = new Transform(), SplinePoint4SplinePoint = new SplinePoint()));
        Spline2.Children.Add(Spline2Point4 = Make(Transform182 = new Transform(), SplinePoint4SplinePoint2 = new SplinePoint()));
        Spline2.Children.Add(Spline2Point5 = Make(Transform183 = new Transform(), SplinePoint4SplinePoint3 = new SplinePoint()));
        Spline2.Children.Add(Spline2Point6 = Make(Transform184 = new Transform(), SplinePoint4SplinePoint4 = new SplinePoint()));
        Spline2.Children.Add(Spline2Point7 = Make(Transform185 = new Transform(), SplinePoint4SplinePoint5 = new SplinePoint()));
        Spline2.Children.Add(Spline2Point8 = Make(Transform186 = new Transform(), SplinePoint4SplinePoint6 = new SplinePoint()));

        // The growth effects lay the crystal and leaf meshes along their splines.
        Mesh4 = FirstMesh(PreloadedModel905);
        Mesh5 = FirstMesh(PreloadedModel906);
        Mesh6 = FirstMesh(PreloadedModel915);
        Mesh9 = FirstMesh(PreloadedModel916);
        Mesh10 = FirstMesh(PreloadedModel917);
        // Slots 22, 23 and 24 are read again for SpikesRenderer1 below, into separate fields.
        crystalmaterial = new DefaultMaterial { DiffuseMap = crystal_dDo_d3 = Texture(22), NormalMap = crystal_dDo_n1 = Texture(23), SpecularMap = crystal_dDo_s2 = Texture(24) };
        EmissiveMaterial1 = new EmissiveMaterial();
        // EmissiveMaterial1 and EmissiveMaterial_Copy become CrystalMat2 and CrystalMat3 of both
        // growth effects, so a change to either material shows in both.
        EmissiveMaterial_Copy = new EmissiveMaterial();
        DefaultMaterial1 = new DefaultMaterial { DiffuseMap = leaf_dDo_d = Texture(35), NormalMap = leaf_dDo_n = Texture(37), SpecularMap = leaf_dDo_s = Texture(36) };
        // The two effects share Mesh4, Mesh5, Mesh10 and all materials; they differ only in
        // transform, spline and third crystal mesh (Mesh6 here, Mesh9 for GrowingStuff2).
        scene.Add(GrowingStuff1 = Grow(Transform9 = new Transform(), Spline, Mesh6));
        scene.Add(GrowingStuff2 = Grow(Transform92 = new Transform(), Spline2, Mesh9));

        // The flower's four maps come from slots 25 to 28; because EmissiveMap is set,
        // FlowerRenderer's emissive pass samples it instead of falling back to the diffuse map.
        scene.Add(FlowerEntity = Make(Transform14 = new Transform(), FlowerRenderer1 = new FlowerRenderer()));
        FlowerRenderer1.DiffuseMap = flowerTexture_diffuse = Texture(25);
        FlowerRenderer1.NormalMap = flowerTexture_normal = Texture(26);
        FlowerRenderer1.SpecularMap = flowerTexture_specular = Texture(27);
        FlowerRenderer1.EmissiveMap = flowerEmissive = Texture(28);
        scene.Add(Pebbles = Make(Transform6 = new Transform(), PebblesRenderer1 = new PebblesRenderer()));
        PebblesRenderer1.DiffuseMap = DirtPlane_color22 = Texture(32);
        PebblesRenderer1.NormalMap = DirtPlane_normal22 = Texture(33);
        scene.Add(AnimSpikes = Make(Transform22 = new Transform(), SpikesRenderer1 = new SpikesRenderer()));
        SpikesRenderer1.DiffuseMap = crystal_dDo_d6 = Texture(22);
        SpikesRenderer1.NormalMap = crystal_dDo_n3 = Texture(23);
        SpikesRenderer1.SpecularMap = crystal_dDo_s6 = Texture(24);
        SpikesRenderer1.EmissiveMap = crystal_dDo_d7 = Texture(22);

        // The shaker shakes the three rocks under it.
        scene.Add(Shaker1 = new Shaker());
        // The rocks are bare entities with one transform each; their positions, and Shaker1's
        // Amount and RotationAmount, are among the keyed values.
        Shaker1.Children.Add(ROOOOCK = Make(Transform33 = new Transform()));
        Shaker1.Children.Add(ROCKSTAR = Make(Transform332 = new Transform()));
        Shaker1.Children.Add(ROCKY = Make(Transform34 = new Transform()));
        scene.Add(TheDrop = Make(Transform37 = new Transform()));
        EmissiveMaterial2 = new EmissiveMaterial();
        scene.Add(Sky1 = Make(Transform35 = new Transform(), Sky2Sky = new Sky()));

        // The title cards draw over the finished frame.
        Children.Add(TextStuff1 = new TextStuff());

        // KeyTracks must run after every object it reads is built and before Animation1 exists, so
        // the track fields already hold their start values when the animation is made.
        KeyTracks();
        // Update_Animation1 is the callback the animation is built with, and it samples the fields
        // KeyTracks has just filled.
        Animation1 = new Animation(Update_Animation1);
        MusicPlayer1 = new MusicPlayer();
        MusicPlayer1.Animation = Animation1;
        Animation1.Play();
    }

    /// <summary>
    /// Builds one growth effect. The transform, spline and third crystal mesh come from the caller.
    /// The first two crystal meshes, the leaf mesh and all four materials are read from this
    /// scene's fields, so every effect Grow makes shares them, and they are null if those fields
    /// are not yet set.
    /// </summary>
    GrowingStuff Grow(Transform transform, Entity spline, Mesh crystalMesh3)
    {
        var growingStuff = new GrowingStuff();
        growingStuff.Components.Add(transform);
        growingStuff.Spline = spline;
        growingStuff.CrystalMesh = Mesh4;
        growingStuff.CrystalMesh2 = Mesh5;
        growingStuff.CrystalMesh3 = crystalMesh3;
        growingStuff.LeafMesh = Mesh10;
        growingStuff.CrystalMat = crystalmaterial;
        growingStuff.CrystalMat2 = EmissiveMaterial1;
        growingStuff.CrystalMat3 = EmissiveMaterial_Copy;
        growingStuff.LeafMat = DefaultMaterial1;
        return growingStuff;
    }

    /// <summary>
    /// One key at time 0 per track, in the order Update_Animation1 samples them (a Float3 takes
    /// three tracks), holding the value each property has now.
    /// </summary>
    void KeyTracks()
    {
        // Entries are boxed, and their order is the track order. Inserting a value shifts the
        // number of every track after it, and a field Animation1_anim_{n}_{part} must exist for
        // every n reached.
        var values = new object[] {
            Camera3.Aspect, Camera3.ZNear, Camera3.FovDegrees, Transform12.RotationDegrees, Transform12.Position,
            GrowingStuff1.Growth, GrowingStuff1.Offset, GrowingStuff1.RandomScale,
            FlowerRenderer1.AnimationTime, FlowerRenderer1.EmissiveColor, FlowerRenderer1.AnimationIndex, FlowerRenderer1.DiffuseColor, FlowerRenderer1.SpecularColor,
            GrowingStuff2.Growth, GrowingStuff2.Offset, GrowingStuff2.RandomScale, GrowingStuff2.PulseAmp,
            PebblesRenderer1.AnimationTime, PebblesRenderer1.Shininess,
            WowFactory1.DOFFocusRange, WowFactory1.DOFFocusOffset, WowFactory1.AOColor, Transform20.Position,
            SpikesRenderer1.Shininess, SpikesRenderer1.AnimationTime, SpikesRenderer1.EmissiveColor, SpikesRenderer1.DiffuseColor, SpikesRenderer1.AnimationIndex,
            PointLight4PointLight.Color, PointLight4PointLight.Multiplier,
            SpotLight2SpotLight.Color, SpotLight2SpotLight.Extent, SpotLight2SpotLight.Range, SpotLight2SpotLight.Multiplier, Transform29.Position, Transform29.RotationDegrees,
            SpotLight3SpotLight.Color, SpotLight3SpotLight.Multiplier, SpotLight3SpotLight.Extent, Transform30.Position, Transform30.RotationDegrees, Transform30.Scaling,
            PointLight2PointLight_Copy.Multiplier, PointLight2PointLight_Copy.Color, PointLight2PointLight2.Multiplier, PointLight2PointLight2.Color, PointLight2PointLight.Color,
            Shaker1.Amount, Shaker1.RotationAmount, Transform33.Position, Transform332.Position, Transform34.Position, PointLight3PointLight.Multiplier,
            TextStuff1.Index, TextStuff1.Alpha, TextStuff1.Flicker, TextStuff1.Black,
            Transform37.Position, Transform37.Scaling, EmissiveMaterial2.DiffuseColor, EmissiveMaterial2.EmissiveColor
        };
        int track = 0;
        foreach (var value in values)
        {
            // Any entry that is not a Float3 is unboxed with a float cast, which accepts only a
            // boxed float, so every other listed property must be a float. Example: float, Float3,
            // float gives track 0, then tracks 1 to 3 for X, Y and Z, then track 4.
            var floats = value is Float3 ? new[] { ((Float3)value).X, ((Float3)value).Y, ((Float3)value).Z } : new[] { (float)value };
            foreach (var v in floats)
            {
                // All six arrays of a track have length 1, one entry per key, so together they
                // describe the same single key.
                SetTrack(track, "time", new double[] { 0 });
                SetTrack(track, "left", new[] { v });
                SetTrack(track, "right", new[] { v });
                SetTrack(track, "easing", new int[] { 0 });
                SetTrack(track, "leftTangents", new float[] { 0 });
                // track advances only on the last of the six calls, so all six parts of one value
                // share an index, and the next value starts at the following one.
                SetTrack(track++, "rightTangents", new float[] { 0 });
            }
        }
    }

    // The six arrays of track n are the fields Animation1_anim_{n}_{part}.
    void SetTrack(int n, string part, object keys)
    {
        // GetField returns null when no field has that name, which makes SetValue throw. SetValue
        // also throws when the array's type does not fit the field. Example: n 5 and part left
        // name the field Animation1_anim_5_left.
        typeof(FlowerScene).GetField("Animation1_anim_" + n + "_" + part, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, keys);
    }

    /// <summary>
    /// Adds the components in argument order; with none, as for Dof, Spline and the rocks, the
    /// entity has no components.
    /// </summary>
    static Entity Make(params Component[] components)
    {
        var entity = new Entity();
        foreach (var component in components)
            entity.Components.Add(component);
        return entity;
    }

    // A model may have no meshes, and a renderer without a mesh draws nothing.
    static Mesh FirstMesh(Model model)
    {
        // Only the first mesh is wrapped; any further meshes in the model are ignored.
        return model.Meshes.Length > 0 ? new Mesh(model.Meshes[0]) : null;
    }

    static Texture2D Texture(int slot)
    {
        // The cast throws if the slot holds something other than a Texture2D; a null entry comes
        // back as null.
        return (Texture2D)AppBundleRegistry.Get(slot);
    }
}
