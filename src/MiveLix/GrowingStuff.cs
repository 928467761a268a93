/*
 * Places 100 child entities along a smooth curve through the positions of the Spline entity's
 * children, and rebuilds them every frame. Update reseeds its generator identically on each call,
 * so each slot draws the same mesh, material, tilt and size every frame. Only Growth, Offset and
 * the time-driven pulse change the result. Draw readies the three crystal meshes with the batching
 * engine.
 */
using Uno;
using Uno.Collections;
using Uno.IO;
using Uno.Scenes;
using Uno.Scenes.Batching;
using Uno.Scenes.Designer;
using Uno.Platform;

namespace MiveLix
{
	[UpdateAttribute]
	public class GrowingStuff : Entity, IDraw, IUpdate
	{
		List<Entity> _crystals = new List<Entity>();

		Mesh _CrystalMesh;
		Mesh _CrystalMesh2;
		Mesh _CrystalMesh3;
		Material _CrystalMat;
		Material _CrystalMat2;
		Material _CrystalMat3;
		Mesh _LeafMesh;
		Material _LeafMat;		

		Entity _Spline;

		float _Growth;
		float _GrowthSharpness;
		float _Offset;
		float _VerticalDistance;
		float _RandomRot;
		float _RandomScale;
		float _PulseFreq;
		float _PulseSpeed;
		float _PulseAmp;
		float _Density;
		int _SeedOffset;

		public Mesh CrystalMesh 
		{ 
			get { return _CrystalMesh; }
			set { _CrystalMesh = value; }
		}

		public Mesh CrystalMesh2 
		{ 
			get { return _CrystalMesh2; }
			set { _CrystalMesh2 = value; }
		}

		public Mesh CrystalMesh3 
		{ 
			get { return _CrystalMesh3; }
			set { _CrystalMesh3 = value; }
		}

		public Material CrystalMat 
		{ 
			get { return _CrystalMat; }
			set { _CrystalMat = value; }
		}

		public Material CrystalMat2 
		{ 
			get { return _CrystalMat2; }
			set { _CrystalMat2 = value; }
		}

		public Material CrystalMat3 
		{ 
			get { return _CrystalMat3; }
			set { _CrystalMat3 = value; }
		}

		public Mesh LeafMesh 
		{ 
			get { return _LeafMesh; }
			set { _LeafMesh = value; }
		}		

		public Material LeafMat 
		{ 
			get { return _LeafMat; }
			set { _LeafMat = value; }
		}

		public Entity Spline
		{
			get { return _Spline; }
			set { _Spline = value; }
		}
		[Interval(0.003f)]
		public float Growth
		{
			get { return _Growth; }
			set { _Growth = value; }
		}
		[Interval(0.02f)]
		public float GrowthSharpness
		{
			get { return _GrowthSharpness; }
			set { _GrowthSharpness = value; }
		}
		public float Offset
		{
			get { return _Offset; }
			set { _Offset = value; }
		}
		[Interval(0.001f)]
		public float VerticalDistance
		{
			get { return _VerticalDistance; }
			set { _VerticalDistance = value; }
		}
		[Interval(0.02f)]
		public float RandomRot
		{
			get { return _RandomRot; }
			set { _RandomRot = value; }
		}
		[Interval(0.02f)]
		public float RandomScale
		{
			get { return _RandomScale; }
			set { _RandomScale = value; }
		}
		[Interval(0.02f)]
		public float PulseFreq
		{
			get { return _PulseFreq; }
			set { _PulseFreq = value; }
		}
		[Interval(0.02f)]
		public float PulseSpeed
		{
			get { return _PulseSpeed; }
			set { _PulseSpeed = value; }
		}
		[Interval(0.02f)]
		public float PulseAmp
		{
			get { return _PulseAmp; }
			set { _PulseAmp = value; }
		}
		[Interval(0.02f)]
		public float Density
		{
			get { return _Density; }
			set { _Density = value; }
		}

		public int SeedOffset
		{
			get { return _SeedOffset; }
			set { _SeedOffset = value; }
		}

		public Float3 GetPoint(int index)
		{
			// Clamps the index to the first or last control point, so a sample near either end
			// reuses the end point instead of reading outside the child list.
			if (index < 0)
				index = 0;
			if (index >= Spline.Children.Count)
				index = Spline.Children.Count - 1;

			return (Spline.Children[index] as Entity).Transform.Position;
		}

		public Float3 SampleSpline(float t)
		{
			if(Spline == null)
				return new Float3(0);

			// This is a Catmull-Rom segment: the integer part picks the span from p1 to p2, and
			// the fraction is the position within it. For example, t = 2.25 uses points 1 to 4
			// with local t 0.25.
			int p = (int)Math.Floor(t);
			var p0 = GetPoint(p - 1);
			var p1 = GetPoint(p + 0);
			var p2 = GetPoint(p + 1);
			var p3 = GetPoint(p + 2);

			t = t - p;
			return 0.5f * (
				(2.0f * p1) + 
                (-p0 + p2) * t + 
                (2.0f*p0 - 5.0f*p1 + 4.0f*p2 - p3) * t * t + 
                (-p0 + 3.0f*p1 - 3.0f*p2 + p3) * t * t * t
			);
		}
		
		public Float3 SampleSplineDelta(float t)
		{
			// Gets the tangent from a forward difference of 0.001 along the curve, normalized to
			// unit length.
			var p = SampleSpline(t);
			var p2 = SampleSpline(t + 0.001f);
			return Vector.Normalize(p2 - p);
		}

		public override void Draw(DrawContext dc)
		{
			base.Draw(dc);
			
			// Without a batching engine on the context nothing is prepared, and the leaf mesh is
			// never passed here.
			var mbe = dc.GetValue<DrawContext, MeshBatchingEngine>(MeshRenderer.MeshBatchingEngine);
			if(mbe == null) return;
			
			mbe.PrepareMesh(CrystalMesh);
			mbe.PrepareMesh(CrystalMesh2);
			mbe.PrepareMesh(CrystalMesh3);
		}
		
		public virtual void Update()
		{
			// Uses the same seed every frame so the random draws repeat. The loop below must make
			// its calls in the same order each time, or the layout reshuffles.
			Random rand = new Random(12345 + SeedOffset);
			int offset = (int)Math.Floor(Offset);
			// Hides every slot first, so slots this frame never reaches stay at zero scale; these
			// are the first -offset slots when Offset is negative.
			for(int i = 0; i < _crystals.Count; i++)
				_crystals[i].Transform.Scaling = new Float3(0.0f);

			// Runs Count + offset samples. The first offset of them only advance the random
			// stream, so slot j gets sample j + offset and its draws.
			for(int i = 0; i < _crystals.Count + offset; i++)
			{
				float phase = (float)i / _crystals.Count;
				// Density spaces the samples along the curve: with Density 1, sample 25 lands at
				// 2.5, halfway between control points 2 and 3.
				float pos = i * 0.1f * Density;
				Float3 p = SampleSpline(pos);
				Float3 d = SampleSplineDelta(pos);
				// Turns the slot to follow the tangent, then adds a -90 degree yaw and up to
				// RandomRot degrees either way on each axis.
				Float4 r = Quaternion.Invert(Quaternion.RotationAlignForward(d, new Float3(0,0,1)));
				Float3 randomRotation = new Float3(0, -90, 0) + (rand.NextFloat3() * 2.0f - 1.0f) * RandomRot;
				r = Quaternion.Mul(r, Quaternion.FromEulerAngleDegrees(randomRotation.X, randomRotation.Y, randomRotation.Z));

				
				
				// Equals (Growth - phase) * GrowthSharpness clamped to 0..1. With Growth 0.5 and
				// sharpness 10, phase 0.45 gives 0.5, which a random power of 1 to 1.6 then eases.
				// Slots whose phase is above Growth get 0.
				float factor = Math.Clamp((Growth - phase) / (1.0f / GrowthSharpness), 0,1);
				factor = Math.Pow(factor, rand.NextFloat(1f , 1.6f));

				// Starts from a base size of 1 plus up to RandomScale, plus a sine pulse that
				// travels along the slots over time.
				Float3 scale = new Float3(rand.NextFloat()) * RandomScale + 1 + 
				Math.Sin(phase * PulseFreq + (float)Uno.Platform.System.GetSeconds() * PulseSpeed) * PulseAmp;

				int type = 0;

				// meshIndex always picks the mesh and, when 3, forces the leaf material; a 1-in-25 roll
				// gives a larger crystal with the second or third material.
				int meshIndex = rand.NextInt(4);
				
				// The 1-in-25 roll is drawn on every sample, leaves included, because it sits left
				// of the &&.
				if (rand.NextInt(25) == 0 && meshIndex != 3) {
					scale *= 2.5f;
					type = rand.NextInt(2) + 1;
				}
				else if (meshIndex == 3) {
					type = 3;
					scale /= 2;
				}
				
				scale *= factor;

				if (i >= offset) {
					var ent = _crystals[i-offset];
					ent.Transform.Position = p;
					ent.Transform.RotationQuaternion = r;
					ent.Transform.Scaling = scale;
					
					switch(meshIndex) {
						case 0 : { ent.MeshRenderer.Mesh = CrystalMesh; break;}
						case 1 : { ent.MeshRenderer.Mesh = CrystalMesh2; break;}
						case 2 : { ent.MeshRenderer.Mesh = CrystalMesh3; break;}
						case 3 : { ent.MeshRenderer.Mesh = LeafMesh; break;}
					}
					
					switch(type) {
						case 0 : { ent.MeshRenderer.Material = CrystalMat; break;}
						case 1 : { ent.MeshRenderer.Material = CrystalMat2; break;}
						case 2 : { ent.MeshRenderer.Material = CrystalMat3; break;}
						case 3 : { ent.MeshRenderer.Material = LeafMat; break;}
					}
				}

			}
		}
		
		
		
		public GrowingStuff()
		{
			// The slot count set here is the denominator of phase, so phase runs from 0 to 0.99
			// across the slots when Offset is 0.
			for (int i = 0; i < 100; i++)
			{
				var e = new Entity();
				e.Components.Add(new Transform());
				var renderer = new MeshRenderer();
				renderer.Pickable = false;
				renderer.NeverCull = true;
				e.Components.Add(renderer);
				_crystals.Add(e);
				Children.Add(e);
			}
		}
	}
}
