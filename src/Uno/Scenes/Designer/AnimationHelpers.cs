namespace Uno.Scenes.Designer
{
	public static class AnimationHelpers
	{
		// Easing codes: the segment after a key holds, goes linearly, or (any other code) is cubic.
		const int Hold = 0;
		const int Linear = 1;

		/// <summary>
		/// The value of a track at time t. The arrays hold one entry per key, in time order. A key
		/// is reached with its left value and left with its right value (they differ where the
		/// track jumps). Between two keys the value goes from the right value of the first to the
		/// left value of the next, eased by the first key's easing; a cubic segment leaves with
		/// the first key's right tangent and arrives with the next key's left tangent, both in
		/// units per second.
		/// </summary>
		public static float Sample(double[] time, float[] left, float[] right, int[] easing, float[] leftTangents, float[] rightTangents, double t)
		{
			int last = time.Length - 1;
			if (t < time[0])
				return left[0];
			if (t >= time[last])
				return right[last];
			int k = 0;
			while (t >= time[k + 1])
				k++;
			var length = (float)(time[k + 1] - time[k]);
			var u = (float)((t - time[k]) / length);
			var from = right[k];
			var to = left[k + 1];
			switch (easing[k])
			{
				case Hold:
					return from;
				case Linear:
					return from + (to - from) * u;
			}
			// Cubic Hermite with the tangents scaled to the segment.
			var u2 = u * u;
			var u3 = u2 * u;
			return (2 * u3 - 3 * u2 + 1) * from + (u3 - 2 * u2 + u) * rightTangents[k] * length
				+ (-2 * u3 + 3 * u2) * to + (u3 - u2) * leftTangents[k + 1] * length;
		}
	}

	/// <summary>
	/// Resources the scene loads up front, each under the file name it came from.
	/// </summary>
	public static class PreloadedResources
	{
		public static T Add<T>(string name, T resource)
		{
			return resource;
		}
	}
}
