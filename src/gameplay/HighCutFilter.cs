namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Spreads each input evenly over the next smoothDelay outputs. With smoothDelay 4 and a
	/// constant 8, the outputs are 2, 4, 6, 8. smoothDelay must be at least 1, or Filter throws.
	/// </summary>
	public class HighCutFilter
	{
		private int _smoothDelay;
		private float[] _samples;

		/// <summary>
		/// Initializes a new instance of the <see cref="HighCutFilter"/> class.
		/// </summary>
		/// <param name="smoothDelay">
		/// How much delay will be added by the smoothing. In frames.
		/// </param>
		public HighCutFilter(int smoothDelay)
		{
			_smoothDelay = smoothDelay;
			_samples = new float[_smoothDelay];
		}

		public float Filter(float value)
		{
			for (int i = 0; i < _samples.Length; i++)
			{
				_samples[i] += value / _samples.Length;
			}

			float smoothedValue = _samples[0];
			ShiftArrayLeft(_samples);

			return smoothedValue;
		}

		private void ShiftArrayLeft(float[] array)
		{
			for (int i = 0; i < array.Length - 1; i++)
			{
				array[i] = array[i + 1];
			}
			array[array.Length - 1] = 0;
		}

		public void Reset()
		{
			for (int i = 0; i < _samples.Length; i++)
			{
				_samples[i] = 0;
			}
		}
	}
}
