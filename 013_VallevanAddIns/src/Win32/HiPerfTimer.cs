namespace Win32
{
	/// <summary>
	/// Wraps the Windows performance counter; Duration is in seconds, computed as counter ticks
	/// divided by the counter frequency.
	/// </summary>
	internal class HiPerfTimer
	{
		[System.Runtime.InteropServices.DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

		[System.Runtime.InteropServices.DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(out long lpFrequency);

		private long startTime, stopTime;
		private long freq;

		// Constructor
		public HiPerfTimer() 
		{
			startTime = 0;
			stopTime  = 0;

			if (QueryPerformanceFrequency(out freq) == false) 
			{
				// high-performance counter not supported
				throw new System.ComponentModel.Win32Exception();
			}
		}

		// Start the timer
		public void Start()
		{
			// let the current thread sleep for 0sec. to hopefully receive a new time-slice.
			System.Threading.Thread.Sleep(0); 
			QueryPerformanceCounter(out startTime);
		}

		// Stop the timer
		public void Stop()
		{
			QueryPerformanceCounter(out stopTime);
		}

		// Returns the duration of the timer (in seconds)
		public double Duration
		{
			get
			{
				// Only meaningful after both Start and Stop; for example, 3,000,000 ticks at
				// 10,000,000 per second gives 0.3.
				return (double)(stopTime - startTime) / (double) freq;
			}
		}
	}
}
