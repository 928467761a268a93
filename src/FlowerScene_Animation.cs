public partial class FlowerScene : Uno.Scenes.Scene, Uno.Scenes.IUpdate
{
    /// <summary>
    /// Copies the state of Animation1 onto scene objects by sampling its tracks at one moment.
    /// Every Sample call in this method gets this.Animation1.CurrentTime as its last argument, so
    /// all properties show the same point of the timeline. Tracks are numbered 0 to 114 in
    /// statement order, and track N is the six fields Animation1_anim_N_time, _left, _right,
    /// _easing, _leftTangents and _rightTangents, passed in that order. No statement reads a value
    /// written by another, so reordering statements does not change any value computed here.
    /// </summary>
    void Update_Animation1()
    {
        // Track 0 gives the camera's aspect. The assignment replaces whatever Aspect held before
        // this call, and nothing here keeps or blends the old value. The same is true of every
        // property written in this method, so a value set elsewhere lasts only until the next
        // call.
        this.Camera3.Aspect = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_0_time, this.Animation1_anim_0_left, this.Animation1_anim_0_right, this.Animation1_anim_0_easing, this.Animation1_anim_0_leftTangents, this.Animation1_anim_0_rightTangents, this.Animation1.CurrentTime);
        // Track 1 gives the near clip distance. The Sample result goes into ZNear with no clamping
        // or checks in this method, so whatever range the curve covers reaches the camera as it
        // is.
        this.Camera3.ZNear = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_1_time, this.Animation1_anim_1_left, this.Animation1_anim_1_right, this.Animation1_anim_1_easing, this.Animation1_anim_1_leftTangents, this.Animation1_anim_1_rightTangents, this.Animation1.CurrentTime);
        // Track 2 gives the field of view. No unit conversion is applied here, so the track's
        // values are written to FovDegrees exactly as Sample returns them.
        this.Camera3.FovDegrees = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_2_time, this.Animation1_anim_2_left, this.Animation1_anim_2_right, this.Animation1_anim_2_easing, this.Animation1_anim_2_leftTangents, this.Animation1_anim_2_rightTangents, this.Animation1.CurrentTime);
        // Vector properties are assembled from three scalar tracks, one per component: x from N, y
        // from N+1 and z from N+2. Here tracks 3, 4 and 5 give the rotation in degrees about the
        // x, y and z axes. The curves are keyed per axis, so animating one axis leaves the other
        // two on their own curves.
        // A whole new Float3 is built, so all three components change in one assignment. Any
        // property setter therefore runs once per frame with a complete vector, not three times
        // with a partly updated one.
        this.Transform12.RotationDegrees = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_3_time, this.Animation1_anim_3_left, this.Animation1_anim_3_right, this.Animation1_anim_3_easing, this.Animation1_anim_3_leftTangents, this.Animation1_anim_3_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_4_time, this.Animation1_anim_4_left, this.Animation1_anim_4_right, this.Animation1_anim_4_easing, this.Animation1_anim_4_leftTangents, this.Animation1_anim_4_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_5_time, this.Animation1_anim_5_left, this.Animation1_anim_5_right, this.Animation1_anim_5_easing, this.Animation1_anim_5_leftTangents, this.Animation1_anim_5_rightTangents, this.Animation1.CurrentTime));
        // Tracks 6, 7 and 8 give Transform12's position, following its rotation tracks 3 to 5. For
        // a Float3 that starts at track N, component k reads track N+k: here x is 6+0, y is 6+1
        // and z is 6+2. Using a wrong index would quietly feed in a neighbouring property's curve.
        this.Transform12.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_6_time, this.Animation1_anim_6_left, this.Animation1_anim_6_right, this.Animation1_anim_6_easing, this.Animation1_anim_6_leftTangents, this.Animation1_anim_6_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_7_time, this.Animation1_anim_7_left, this.Animation1_anim_7_right, this.Animation1_anim_7_easing, this.Animation1_anim_7_leftTangents, this.Animation1_anim_7_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_8_time, this.Animation1_anim_8_left, this.Animation1_anim_8_right, this.Animation1_anim_8_easing, this.Animation1_anim_8_leftTangents, this.Animation1_anim_8_rightTangents, this.Animation1.CurrentTime));
        // Track 9 gives GrowingStuff1's growth. GrowingStuff1 and GrowingStuff2 each have their
        // own tracks (9 to 11 and 23 to 26), so changing one object's curve does not move the
        // other.
        this.GrowingStuff1.Growth = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_9_time, this.Animation1_anim_9_left, this.Animation1_anim_9_right, this.Animation1_anim_9_easing, this.Animation1_anim_9_leftTangents, this.Animation1_anim_9_rightTangents, this.Animation1.CurrentTime);
        // Track 10 gives GrowingStuff1's offset. It is a single scalar track, unlike the vector
        // properties in this method, which take three tracks each.
        this.GrowingStuff1.Offset = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_10_time, this.Animation1_anim_10_left, this.Animation1_anim_10_right, this.Animation1_anim_10_easing, this.Animation1_anim_10_leftTangents, this.Animation1_anim_10_rightTangents, this.Animation1.CurrentTime);
        // Track 11 gives GrowingStuff1's random scale. This is the last GrowingStuff1 track.
        // GrowingStuff2 also gets a PulseAmp track, but GrowingStuff1 does not.
        this.GrowingStuff1.RandomScale = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_11_time, this.Animation1_anim_11_left, this.Animation1_anim_11_right, this.Animation1_anim_11_easing, this.Animation1_anim_11_leftTangents, this.Animation1_anim_11_rightTangents, this.Animation1.CurrentTime);
        // Track 12 gives the flower renderer's time. The value comes from a curve, not from
        // Animation1.CurrentTime directly, so the renderer's clock moves at whatever rate the
        // keyed values set. It can hold still wherever the curve is flat.
        this.FlowerRenderer1.AnimationTime = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_12_time, this.Animation1_anim_12_left, this.Animation1_anim_12_right, this.Animation1_anim_12_easing, this.Animation1_anim_12_leftTangents, this.Animation1_anim_12_rightTangents, this.Animation1.CurrentTime);
        // Tracks 13, 14 and 15 give FlowerRenderer1's emissive colour, as the first, second and
        // third Float3 components.
        this.FlowerRenderer1.EmissiveColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_13_time, this.Animation1_anim_13_left, this.Animation1_anim_13_right, this.Animation1_anim_13_easing, this.Animation1_anim_13_leftTangents, this.Animation1_anim_13_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_14_time, this.Animation1_anim_14_left, this.Animation1_anim_14_right, this.Animation1_anim_14_easing, this.Animation1_anim_14_leftTangents, this.Animation1_anim_14_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_15_time, this.Animation1_anim_15_left, this.Animation1_anim_15_right, this.Animation1_anim_15_easing, this.Animation1_anim_15_leftTangents, this.Animation1_anim_15_rightTangents, this.Animation1.CurrentTime));
        // Track 16 gives FlowerRenderer1's animation index. The Sample result is assigned with no
        // rounding in this method, so any conversion to a whole index happens inside the property,
        // if it happens at all.
        this.FlowerRenderer1.AnimationIndex = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_16_time, this.Animation1_anim_16_left, this.Animation1_anim_16_right, this.Animation1_anim_16_easing, this.Animation1_anim_16_leftTangents, this.Animation1_anim_16_rightTangents, this.Animation1.CurrentTime);
        // Tracks 17, 18 and 19 give FlowerRenderer1's diffuse colour, one scalar curve per
        // component.
        this.FlowerRenderer1.DiffuseColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_17_time, this.Animation1_anim_17_left, this.Animation1_anim_17_right, this.Animation1_anim_17_easing, this.Animation1_anim_17_leftTangents, this.Animation1_anim_17_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_18_time, this.Animation1_anim_18_left, this.Animation1_anim_18_right, this.Animation1_anim_18_easing, this.Animation1_anim_18_leftTangents, this.Animation1_anim_18_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_19_time, this.Animation1_anim_19_left, this.Animation1_anim_19_right, this.Animation1_anim_19_easing, this.Animation1_anim_19_leftTangents, this.Animation1_anim_19_rightTangents, this.Animation1.CurrentTime));
        // Tracks 20, 21 and 22 give FlowerRenderer1's specular colour. This ends FlowerRenderer1's
        // block of tracks 12 to 22.
        this.FlowerRenderer1.SpecularColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_20_time, this.Animation1_anim_20_left, this.Animation1_anim_20_right, this.Animation1_anim_20_easing, this.Animation1_anim_20_leftTangents, this.Animation1_anim_20_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_21_time, this.Animation1_anim_21_left, this.Animation1_anim_21_right, this.Animation1_anim_21_easing, this.Animation1_anim_21_leftTangents, this.Animation1_anim_21_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_22_time, this.Animation1_anim_22_left, this.Animation1_anim_22_right, this.Animation1_anim_22_easing, this.Animation1_anim_22_leftTangents, this.Animation1_anim_22_rightTangents, this.Animation1.CurrentTime));
        // Track 23 gives GrowingStuff2's growth. It starts a block of four tracks, 23 to 26, for
        // the second growth object.
        this.GrowingStuff2.Growth = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_23_time, this.Animation1_anim_23_left, this.Animation1_anim_23_right, this.Animation1_anim_23_easing, this.Animation1_anim_23_leftTangents, this.Animation1_anim_23_rightTangents, this.Animation1.CurrentTime);
        // Track 24 gives GrowingStuff2's offset. It is independent of GrowingStuff1's offset on
        // track 10.
        this.GrowingStuff2.Offset = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_24_time, this.Animation1_anim_24_left, this.Animation1_anim_24_right, this.Animation1_anim_24_easing, this.Animation1_anim_24_leftTangents, this.Animation1_anim_24_rightTangents, this.Animation1.CurrentTime);
        // Track 25 gives GrowingStuff2's random scale. It is a separate curve from GrowingStuff1's
        // track 11.
        this.GrowingStuff2.RandomScale = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_25_time, this.Animation1_anim_25_left, this.Animation1_anim_25_right, this.Animation1_anim_25_easing, this.Animation1_anim_25_leftTangents, this.Animation1_anim_25_rightTangents, this.Animation1.CurrentTime);
        // Track 26 gives GrowingStuff2's pulse amplitude. This property is animated only on
        // GrowingStuff2 in this method.
        this.GrowingStuff2.PulseAmp = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_26_time, this.Animation1_anim_26_left, this.Animation1_anim_26_right, this.Animation1_anim_26_easing, this.Animation1_anim_26_leftTangents, this.Animation1_anim_26_rightTangents, this.Animation1.CurrentTime);
        // Track 27 gives the pebbles renderer's time. Like FlowerRenderer1's time on track 12, it
        // is sampled from its own curve rather than copied from CurrentTime.
        this.PebblesRenderer1.AnimationTime = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_27_time, this.Animation1_anim_27_left, this.Animation1_anim_27_right, this.Animation1_anim_27_easing, this.Animation1_anim_27_leftTangents, this.Animation1_anim_27_rightTangents, this.Animation1.CurrentTime);
        // Track 28 gives PebblesRenderer1's shininess. These two tracks are the only ones for
        // PebblesRenderer1 here.
        this.PebblesRenderer1.Shininess = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_28_time, this.Animation1_anim_28_left, this.Animation1_anim_28_right, this.Animation1_anim_28_easing, this.Animation1_anim_28_leftTangents, this.Animation1_anim_28_rightTangents, this.Animation1.CurrentTime);
        // Track 29 gives WowFactory1's depth-of-field focus range. The Sample value is written
        // directly with no limits applied in this method.
        this.WowFactory1.DOFFocusRange = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_29_time, this.Animation1_anim_29_left, this.Animation1_anim_29_right, this.Animation1_anim_29_easing, this.Animation1_anim_29_leftTangents, this.Animation1_anim_29_rightTangents, this.Animation1.CurrentTime);
        // Track 30 gives WowFactory1's depth-of-field focus offset. It is sampled at the same time
        // as the focus range, so the two stay in step.
        this.WowFactory1.DOFFocusOffset = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_30_time, this.Animation1_anim_30_left, this.Animation1_anim_30_right, this.Animation1_anim_30_easing, this.Animation1_anim_30_leftTangents, this.Animation1_anim_30_rightTangents, this.Animation1.CurrentTime);
        // Tracks 31, 32 and 33 give WowFactory1's AO colour. This ends WowFactory1's tracks, 29 to
        // 33.
        this.WowFactory1.AOColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_31_time, this.Animation1_anim_31_left, this.Animation1_anim_31_right, this.Animation1_anim_31_easing, this.Animation1_anim_31_leftTangents, this.Animation1_anim_31_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_32_time, this.Animation1_anim_32_left, this.Animation1_anim_32_right, this.Animation1_anim_32_easing, this.Animation1_anim_32_leftTangents, this.Animation1_anim_32_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_33_time, this.Animation1_anim_33_left, this.Animation1_anim_33_right, this.Animation1_anim_33_easing, this.Animation1_anim_33_leftTangents, this.Animation1_anim_33_rightTangents, this.Animation1.CurrentTime));
        // Tracks 34 to 36 set Transform20's position.
        this.Transform20.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_34_time, this.Animation1_anim_34_left, this.Animation1_anim_34_right, this.Animation1_anim_34_easing, this.Animation1_anim_34_leftTangents, this.Animation1_anim_34_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_35_time, this.Animation1_anim_35_left, this.Animation1_anim_35_right, this.Animation1_anim_35_easing, this.Animation1_anim_35_leftTangents, this.Animation1_anim_35_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_36_time, this.Animation1_anim_36_left, this.Animation1_anim_36_right, this.Animation1_anim_36_easing, this.Animation1_anim_36_leftTangents, this.Animation1_anim_36_rightTangents, this.Animation1.CurrentTime));
        // Track 37 gives SpikesRenderer1's shininess. Here shininess comes before AnimationTime,
        // unlike FlowerRenderer1. Track numbers follow statement position, not property name, so
        // matching renderers do not share index offsets.
        this.SpikesRenderer1.Shininess = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_37_time, this.Animation1_anim_37_left, this.Animation1_anim_37_right, this.Animation1_anim_37_easing, this.Animation1_anim_37_leftTangents, this.Animation1_anim_37_rightTangents, this.Animation1.CurrentTime);
        // Track 38 gives SpikesRenderer1's own time value. It is independent of the flower and
        // pebble renderer time tracks, 12 and 27.
        this.SpikesRenderer1.AnimationTime = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_38_time, this.Animation1_anim_38_left, this.Animation1_anim_38_right, this.Animation1_anim_38_easing, this.Animation1_anim_38_leftTangents, this.Animation1_anim_38_rightTangents, this.Animation1.CurrentTime);
        // Tracks 39, 40 and 41 give SpikesRenderer1's emissive colour, as the first, second and
        // third Float3 components.
        this.SpikesRenderer1.EmissiveColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_39_time, this.Animation1_anim_39_left, this.Animation1_anim_39_right, this.Animation1_anim_39_easing, this.Animation1_anim_39_leftTangents, this.Animation1_anim_39_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_40_time, this.Animation1_anim_40_left, this.Animation1_anim_40_right, this.Animation1_anim_40_easing, this.Animation1_anim_40_leftTangents, this.Animation1_anim_40_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_41_time, this.Animation1_anim_41_left, this.Animation1_anim_41_right, this.Animation1_anim_41_easing, this.Animation1_anim_41_leftTangents, this.Animation1_anim_41_rightTangents, this.Animation1.CurrentTime));
        // Tracks 42, 43 and 44 give SpikesRenderer1's diffuse colour. For example, the third
        // component reads track 42+2 = 44.
        this.SpikesRenderer1.DiffuseColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_42_time, this.Animation1_anim_42_left, this.Animation1_anim_42_right, this.Animation1_anim_42_easing, this.Animation1_anim_42_leftTangents, this.Animation1_anim_42_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_43_time, this.Animation1_anim_43_left, this.Animation1_anim_43_right, this.Animation1_anim_43_easing, this.Animation1_anim_43_leftTangents, this.Animation1_anim_43_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_44_time, this.Animation1_anim_44_left, this.Animation1_anim_44_right, this.Animation1_anim_44_easing, this.Animation1_anim_44_leftTangents, this.Animation1_anim_44_rightTangents, this.Animation1.CurrentTime));
        // Track 45 gives SpikesRenderer1's animation index. As with FlowerRenderer1 on track 16,
        // no rounding is done here before the assignment.
        this.SpikesRenderer1.AnimationIndex = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_45_time, this.Animation1_anim_45_left, this.Animation1_anim_45_right, this.Animation1_anim_45_easing, this.Animation1_anim_45_leftTangents, this.Animation1_anim_45_rightTangents, this.Animation1.CurrentTime);
        // Tracks 46, 47 and 48 give PointLight4PointLight's colour. For this light the colour
        // precedes the multiplier, so colour takes the lower track numbers.
        this.PointLight4PointLight.Color = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_46_time, this.Animation1_anim_46_left, this.Animation1_anim_46_right, this.Animation1_anim_46_easing, this.Animation1_anim_46_leftTangents, this.Animation1_anim_46_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_47_time, this.Animation1_anim_47_left, this.Animation1_anim_47_right, this.Animation1_anim_47_easing, this.Animation1_anim_47_leftTangents, this.Animation1_anim_47_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_48_time, this.Animation1_anim_48_left, this.Animation1_anim_48_right, this.Animation1_anim_48_easing, this.Animation1_anim_48_leftTangents, this.Animation1_anim_48_rightTangents, this.Animation1.CurrentTime));
        // Track 49 gives PointLight4PointLight's multiplier. It is a scalar set separately from
        // the colour, and nothing in this method combines the two values.
        this.PointLight4PointLight.Multiplier = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_49_time, this.Animation1_anim_49_left, this.Animation1_anim_49_right, this.Animation1_anim_49_easing, this.Animation1_anim_49_leftTangents, this.Animation1_anim_49_rightTangents, this.Animation1.CurrentTime);
        // Tracks 50, 51 and 52 give SpotLight2SpotLight's colour. This starts a six-track block,
        // 50 to 55, for this light.
        this.SpotLight2SpotLight.Color = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_50_time, this.Animation1_anim_50_left, this.Animation1_anim_50_right, this.Animation1_anim_50_easing, this.Animation1_anim_50_leftTangents, this.Animation1_anim_50_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_51_time, this.Animation1_anim_51_left, this.Animation1_anim_51_right, this.Animation1_anim_51_easing, this.Animation1_anim_51_leftTangents, this.Animation1_anim_51_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_52_time, this.Animation1_anim_52_left, this.Animation1_anim_52_right, this.Animation1_anim_52_easing, this.Animation1_anim_52_leftTangents, this.Animation1_anim_52_rightTangents, this.Animation1.CurrentTime));
        // Track 53 gives SpotLight2SpotLight's extent. It is sampled independently of the range on
        // the next track.
        this.SpotLight2SpotLight.Extent = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_53_time, this.Animation1_anim_53_left, this.Animation1_anim_53_right, this.Animation1_anim_53_easing, this.Animation1_anim_53_leftTangents, this.Animation1_anim_53_rightTangents, this.Animation1.CurrentTime);
        // Track 54 gives SpotLight2SpotLight's range. Of the two spot lights, only
        // SpotLight2SpotLight gets a range track in this method.
        this.SpotLight2SpotLight.Range = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_54_time, this.Animation1_anim_54_left, this.Animation1_anim_54_right, this.Animation1_anim_54_easing, this.Animation1_anim_54_leftTangents, this.Animation1_anim_54_rightTangents, this.Animation1.CurrentTime);
        // Track 55 gives SpotLight2SpotLight's multiplier. This is the last track for this light.
        this.SpotLight2SpotLight.Multiplier = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_55_time, this.Animation1_anim_55_left, this.Animation1_anim_55_right, this.Animation1_anim_55_easing, this.Animation1_anim_55_leftTangents, this.Animation1_anim_55_rightTangents, this.Animation1.CurrentTime);
        // Tracks 56, 57 and 58 give Transform29's position. Here the position is written before
        // the rotation, the reverse of Transform12, so its x is track 56 rather than the
        // rotation's first track.
        this.Transform29.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_56_time, this.Animation1_anim_56_left, this.Animation1_anim_56_right, this.Animation1_anim_56_easing, this.Animation1_anim_56_leftTangents, this.Animation1_anim_56_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_57_time, this.Animation1_anim_57_left, this.Animation1_anim_57_right, this.Animation1_anim_57_easing, this.Animation1_anim_57_leftTangents, this.Animation1_anim_57_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_58_time, this.Animation1_anim_58_left, this.Animation1_anim_58_right, this.Animation1_anim_58_easing, this.Animation1_anim_58_leftTangents, this.Animation1_anim_58_rightTangents, this.Animation1.CurrentTime));
        // Tracks 59, 60 and 61 give Transform29's rotation about the three axes. The values are
        // written in whatever unit the curves hold, with no conversion here.
        this.Transform29.RotationDegrees = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_59_time, this.Animation1_anim_59_left, this.Animation1_anim_59_right, this.Animation1_anim_59_easing, this.Animation1_anim_59_leftTangents, this.Animation1_anim_59_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_60_time, this.Animation1_anim_60_left, this.Animation1_anim_60_right, this.Animation1_anim_60_easing, this.Animation1_anim_60_leftTangents, this.Animation1_anim_60_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_61_time, this.Animation1_anim_61_left, this.Animation1_anim_61_right, this.Animation1_anim_61_easing, this.Animation1_anim_61_leftTangents, this.Animation1_anim_61_rightTangents, this.Animation1.CurrentTime));
        // Tracks 62, 63 and 64 give SpotLight3SpotLight's colour. It is a separate object from
        // SpotLight2SpotLight, with separate curves.
        this.SpotLight3SpotLight.Color = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_62_time, this.Animation1_anim_62_left, this.Animation1_anim_62_right, this.Animation1_anim_62_easing, this.Animation1_anim_62_leftTangents, this.Animation1_anim_62_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_63_time, this.Animation1_anim_63_left, this.Animation1_anim_63_right, this.Animation1_anim_63_easing, this.Animation1_anim_63_leftTangents, this.Animation1_anim_63_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_64_time, this.Animation1_anim_64_left, this.Animation1_anim_64_right, this.Animation1_anim_64_easing, this.Animation1_anim_64_leftTangents, this.Animation1_anim_64_rightTangents, this.Animation1.CurrentTime));
        // Track 65 gives SpotLight3SpotLight's multiplier. For this light the multiplier comes
        // before the extent, the reverse of SpotLight2SpotLight's order.
        this.SpotLight3SpotLight.Multiplier = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_65_time, this.Animation1_anim_65_left, this.Animation1_anim_65_right, this.Animation1_anim_65_easing, this.Animation1_anim_65_leftTangents, this.Animation1_anim_65_rightTangents, this.Animation1.CurrentTime);
        // Track 66 gives SpotLight3SpotLight's extent. This light has no range track here, so its
        // range is whatever other code sets and is left untouched by this method.
        this.SpotLight3SpotLight.Extent = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_66_time, this.Animation1_anim_66_left, this.Animation1_anim_66_right, this.Animation1_anim_66_easing, this.Animation1_anim_66_leftTangents, this.Animation1_anim_66_rightTangents, this.Animation1.CurrentTime);
        // Tracks 67, 68 and 69 give Transform30's position. Transform30 is the one object in this
        // method whose position, rotation and scaling are all animated.
        this.Transform30.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_67_time, this.Animation1_anim_67_left, this.Animation1_anim_67_right, this.Animation1_anim_67_easing, this.Animation1_anim_67_leftTangents, this.Animation1_anim_67_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_68_time, this.Animation1_anim_68_left, this.Animation1_anim_68_right, this.Animation1_anim_68_easing, this.Animation1_anim_68_leftTangents, this.Animation1_anim_68_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_69_time, this.Animation1_anim_69_left, this.Animation1_anim_69_right, this.Animation1_anim_69_easing, this.Animation1_anim_69_leftTangents, this.Animation1_anim_69_rightTangents, this.Animation1.CurrentTime));
        // Tracks 70, 71 and 72 give Transform30's rotation. They are sampled at the same time as
        // its position, so the two move together.
        this.Transform30.RotationDegrees = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_70_time, this.Animation1_anim_70_left, this.Animation1_anim_70_right, this.Animation1_anim_70_easing, this.Animation1_anim_70_leftTangents, this.Animation1_anim_70_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_71_time, this.Animation1_anim_71_left, this.Animation1_anim_71_right, this.Animation1_anim_71_easing, this.Animation1_anim_71_leftTangents, this.Animation1_anim_71_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_72_time, this.Animation1_anim_72_left, this.Animation1_anim_72_right, this.Animation1_anim_72_easing, this.Animation1_anim_72_leftTangents, this.Animation1_anim_72_rightTangents, this.Animation1.CurrentTime));
        // Tracks 73, 74 and 75 give Transform30's scaling per axis. Because each axis has its own
        // curve, the object can stretch unevenly, for example when track 73 differs from 74.
        this.Transform30.Scaling = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_73_time, this.Animation1_anim_73_left, this.Animation1_anim_73_right, this.Animation1_anim_73_easing, this.Animation1_anim_73_leftTangents, this.Animation1_anim_73_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_74_time, this.Animation1_anim_74_left, this.Animation1_anim_74_right, this.Animation1_anim_74_easing, this.Animation1_anim_74_leftTangents, this.Animation1_anim_74_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_75_time, this.Animation1_anim_75_left, this.Animation1_anim_75_right, this.Animation1_anim_75_easing, this.Animation1_anim_75_leftTangents, this.Animation1_anim_75_rightTangents, this.Animation1.CurrentTime));
        // Track 76 gives PointLight2PointLight_Copy's multiplier. This is one of three distinct
        // fields with similar names (_Copy, 2 and the plain name), each with its own tracks.
        this.PointLight2PointLight_Copy.Multiplier = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_76_time, this.Animation1_anim_76_left, this.Animation1_anim_76_right, this.Animation1_anim_76_easing, this.Animation1_anim_76_leftTangents, this.Animation1_anim_76_rightTangents, this.Animation1.CurrentTime);
        // Tracks 77, 78 and 79 give PointLight2PointLight_Copy's colour. They are separate from
        // the colour tracks of the other two similarly named lights.
        this.PointLight2PointLight_Copy.Color = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_77_time, this.Animation1_anim_77_left, this.Animation1_anim_77_right, this.Animation1_anim_77_easing, this.Animation1_anim_77_leftTangents, this.Animation1_anim_77_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_78_time, this.Animation1_anim_78_left, this.Animation1_anim_78_right, this.Animation1_anim_78_easing, this.Animation1_anim_78_leftTangents, this.Animation1_anim_78_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_79_time, this.Animation1_anim_79_left, this.Animation1_anim_79_right, this.Animation1_anim_79_easing, this.Animation1_anim_79_leftTangents, this.Animation1_anim_79_rightTangents, this.Animation1.CurrentTime));
        // Track 80 gives PointLight2PointLight2's multiplier. Like the _Copy light, its multiplier
        // precedes its colour in track order.
        this.PointLight2PointLight2.Multiplier = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_80_time, this.Animation1_anim_80_left, this.Animation1_anim_80_right, this.Animation1_anim_80_easing, this.Animation1_anim_80_leftTangents, this.Animation1_anim_80_rightTangents, this.Animation1.CurrentTime);
        // Tracks 81, 82 and 83 give PointLight2PointLight2's colour, one scalar curve per
        // component.
        this.PointLight2PointLight2.Color = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_81_time, this.Animation1_anim_81_left, this.Animation1_anim_81_right, this.Animation1_anim_81_easing, this.Animation1_anim_81_leftTangents, this.Animation1_anim_81_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_82_time, this.Animation1_anim_82_left, this.Animation1_anim_82_right, this.Animation1_anim_82_easing, this.Animation1_anim_82_leftTangents, this.Animation1_anim_82_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_83_time, this.Animation1_anim_83_left, this.Animation1_anim_83_right, this.Animation1_anim_83_easing, this.Animation1_anim_83_leftTangents, this.Animation1_anim_83_rightTangents, this.Animation1.CurrentTime));
        // Tracks 84, 85 and 86 give PointLight2PointLight's colour. Unlike the _Copy and 2
        // variants, this light gets no multiplier track here.
        this.PointLight2PointLight.Color = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_84_time, this.Animation1_anim_84_left, this.Animation1_anim_84_right, this.Animation1_anim_84_easing, this.Animation1_anim_84_leftTangents, this.Animation1_anim_84_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_85_time, this.Animation1_anim_85_left, this.Animation1_anim_85_right, this.Animation1_anim_85_easing, this.Animation1_anim_85_leftTangents, this.Animation1_anim_85_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_86_time, this.Animation1_anim_86_left, this.Animation1_anim_86_right, this.Animation1_anim_86_easing, this.Animation1_anim_86_leftTangents, this.Animation1_anim_86_rightTangents, this.Animation1.CurrentTime));
        // Track 87 gives Shaker1's amount. The curve value is passed on as it is, so a curve
        // resting at zero leaves zero in this property.
        this.Shaker1.Amount = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_87_time, this.Animation1_anim_87_left, this.Animation1_anim_87_right, this.Animation1_anim_87_easing, this.Animation1_anim_87_leftTangents, this.Animation1_anim_87_rightTangents, this.Animation1.CurrentTime);
        // Track 88 gives Shaker1's rotation amount. It is sampled separately from Amount, so the
        // two can follow different shapes over time.
        this.Shaker1.RotationAmount = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_88_time, this.Animation1_anim_88_left, this.Animation1_anim_88_right, this.Animation1_anim_88_easing, this.Animation1_anim_88_leftTangents, this.Animation1_anim_88_rightTangents, this.Animation1.CurrentTime);
        // Tracks 89, 90 and 91 give Transform33's position. This is a separate field from
        // Transform332 on the next statement.
        this.Transform33.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_89_time, this.Animation1_anim_89_left, this.Animation1_anim_89_right, this.Animation1_anim_89_easing, this.Animation1_anim_89_leftTangents, this.Animation1_anim_89_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_90_time, this.Animation1_anim_90_left, this.Animation1_anim_90_right, this.Animation1_anim_90_easing, this.Animation1_anim_90_leftTangents, this.Animation1_anim_90_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_91_time, this.Animation1_anim_91_left, this.Animation1_anim_91_right, this.Animation1_anim_91_easing, this.Animation1_anim_91_leftTangents, this.Animation1_anim_91_rightTangents, this.Animation1.CurrentTime));
        // Tracks 92, 93 and 94 give Transform332's position. The name differs from Transform33 by
        // one character, so check which field a track is meant for when editing.
        this.Transform332.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_92_time, this.Animation1_anim_92_left, this.Animation1_anim_92_right, this.Animation1_anim_92_easing, this.Animation1_anim_92_leftTangents, this.Animation1_anim_92_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_93_time, this.Animation1_anim_93_left, this.Animation1_anim_93_right, this.Animation1_anim_93_easing, this.Animation1_anim_93_leftTangents, this.Animation1_anim_93_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_94_time, this.Animation1_anim_94_left, this.Animation1_anim_94_right, this.Animation1_anim_94_easing, this.Animation1_anim_94_leftTangents, this.Animation1_anim_94_rightTangents, this.Animation1.CurrentTime));
        // Tracks 95, 96 and 97 give Transform34's position. Only its position is animated in this
        // method.
        this.Transform34.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_95_time, this.Animation1_anim_95_left, this.Animation1_anim_95_right, this.Animation1_anim_95_easing, this.Animation1_anim_95_leftTangents, this.Animation1_anim_95_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_96_time, this.Animation1_anim_96_left, this.Animation1_anim_96_right, this.Animation1_anim_96_easing, this.Animation1_anim_96_leftTangents, this.Animation1_anim_96_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_97_time, this.Animation1_anim_97_left, this.Animation1_anim_97_right, this.Animation1_anim_97_easing, this.Animation1_anim_97_leftTangents, this.Animation1_anim_97_rightTangents, this.Animation1.CurrentTime));
        // Track 98 gives PointLight3PointLight's multiplier. This light's colour is not set in
        // this method.
        this.PointLight3PointLight.Multiplier = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_98_time, this.Animation1_anim_98_left, this.Animation1_anim_98_right, this.Animation1_anim_98_easing, this.Animation1_anim_98_leftTangents, this.Animation1_anim_98_rightTangents, this.Animation1.CurrentTime);
        // Track 99 gives TextStuff1's index. The Sample result is assigned with no rounding here,
        // just like the renderer animation indices on tracks 16 and 45.
        this.TextStuff1.Index = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_99_time, this.Animation1_anim_99_left, this.Animation1_anim_99_right, this.Animation1_anim_99_easing, this.Animation1_anim_99_leftTangents, this.Animation1_anim_99_rightTangents, this.Animation1.CurrentTime);
        // Track 100 gives TextStuff1's alpha. No clamping is applied here, so the range of the
        // curve values reaches the property unchanged.
        this.TextStuff1.Alpha = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_100_time, this.Animation1_anim_100_left, this.Animation1_anim_100_right, this.Animation1_anim_100_easing, this.Animation1_anim_100_leftTangents, this.Animation1_anim_100_rightTangents, this.Animation1.CurrentTime);
        // Track 101 gives TextStuff1's flicker, sampled at the same time as the other TextStuff1
        // tracks.
        this.TextStuff1.Flicker = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_101_time, this.Animation1_anim_101_left, this.Animation1_anim_101_right, this.Animation1_anim_101_easing, this.Animation1_anim_101_leftTangents, this.Animation1_anim_101_rightTangents, this.Animation1.CurrentTime);
        // Track 102 gives TextStuff1's Black property. This ends TextStuff1's four tracks, 99 to
        // 102.
        this.TextStuff1.Black = Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_102_time, this.Animation1_anim_102_left, this.Animation1_anim_102_right, this.Animation1_anim_102_easing, this.Animation1_anim_102_leftTangents, this.Animation1_anim_102_rightTangents, this.Animation1.CurrentTime);
        // Tracks 103, 104 and 105 give Transform37's position. Transform37 also has scaling on the
        // next statement, but no rotation here.
        this.Transform37.Position = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_103_time, this.Animation1_anim_103_left, this.Animation1_anim_103_right, this.Animation1_anim_103_easing, this.Animation1_anim_103_leftTangents, this.Animation1_anim_103_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_104_time, this.Animation1_anim_104_left, this.Animation1_anim_104_right, this.Animation1_anim_104_easing, this.Animation1_anim_104_leftTangents, this.Animation1_anim_104_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_105_time, this.Animation1_anim_105_left, this.Animation1_anim_105_right, this.Animation1_anim_105_easing, this.Animation1_anim_105_leftTangents, this.Animation1_anim_105_rightTangents, this.Animation1.CurrentTime));
        // Tracks 106, 107 and 108 give Transform37's scaling. For example, the z component reads
        // track 106+2 = 108.
        this.Transform37.Scaling = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_106_time, this.Animation1_anim_106_left, this.Animation1_anim_106_right, this.Animation1_anim_106_easing, this.Animation1_anim_106_leftTangents, this.Animation1_anim_106_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_107_time, this.Animation1_anim_107_left, this.Animation1_anim_107_right, this.Animation1_anim_107_easing, this.Animation1_anim_107_leftTangents, this.Animation1_anim_107_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_108_time, this.Animation1_anim_108_left, this.Animation1_anim_108_right, this.Animation1_anim_108_easing, this.Animation1_anim_108_leftTangents, this.Animation1_anim_108_rightTangents, this.Animation1.CurrentTime));
        // Tracks 109, 110 and 111 give EmissiveMaterial2's diffuse colour. It is assigned on the
        // material object itself, not through a renderer.
        this.EmissiveMaterial2.DiffuseColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_109_time, this.Animation1_anim_109_left, this.Animation1_anim_109_right, this.Animation1_anim_109_easing, this.Animation1_anim_109_leftTangents, this.Animation1_anim_109_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_110_time, this.Animation1_anim_110_left, this.Animation1_anim_110_right, this.Animation1_anim_110_easing, this.Animation1_anim_110_leftTangents, this.Animation1_anim_110_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_111_time, this.Animation1_anim_111_left, this.Animation1_anim_111_right, this.Animation1_anim_111_easing, this.Animation1_anim_111_leftTangents, this.Animation1_anim_111_rightTangents, this.Animation1.CurrentTime));
        // Tracks 112, 113 and 114 give EmissiveMaterial2's emissive colour. Track 114 is the
        // highest index used, so this method reads 115 tracks. A new property added at the end
        // would start at track 115 and would need all six of its fields declared.
        this.EmissiveMaterial2.EmissiveColor = new Uno.Float3(
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_112_time, this.Animation1_anim_112_left, this.Animation1_anim_112_right, this.Animation1_anim_112_easing, this.Animation1_anim_112_leftTangents, this.Animation1_anim_112_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_113_time, this.Animation1_anim_113_left, this.Animation1_anim_113_right, this.Animation1_anim_113_easing, this.Animation1_anim_113_leftTangents, this.Animation1_anim_113_rightTangents, this.Animation1.CurrentTime),
            Uno.Scenes.Designer.AnimationHelpers.Sample(this.Animation1_anim_114_time, this.Animation1_anim_114_left, this.Animation1_anim_114_right, this.Animation1_anim_114_easing, this.Animation1_anim_114_leftTangents, this.Animation1_anim_114_rightTangents, this.Animation1.CurrentTime));
    }
}
