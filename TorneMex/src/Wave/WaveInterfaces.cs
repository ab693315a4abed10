using System;
using NAudio.Wave;

namespace TorneMex.Wave
{
	/// <summary>
	/// Playback State
	/// </summary>
	enum PlaybackState
	{
		/// <summary>
		/// Stopped
		/// </summary>
		Stopped,
		/// <summary>
		/// Playing
		/// </summary>
		Playing,
		/// <summary>
		/// Paused
		/// </summary>
		Paused
	}
	/// <summary>
	/// Provides access to raw audio samples
	/// </summary>
	interface ISampleNotifier
	{
		/// <summary>
		/// Raised when a new block of audio comes in
		/// </summary>
		event EventHandler Block;
		/// <summary>
		/// Notification of a new sample
		/// </summary>
		event EventHandler<SampleEventArgs> Sample;
	}

	/// <summary>
	/// Implemented by buffers that might not be exactly the size of the assigned byte buffer
	/// </summary>
	interface IWaveBuffer
	{
		/// <summary>
		/// Byte buffer, may be longer than required
		/// </summary>
		byte[] ByteBuffer { get; }

		/// <summary>
		/// Float buffer
		/// </summary>
		float[] FloatBuffer { get; }

		/// <summary>
		/// Short buffer
		/// </summary>
		short[] ShortBuffer { get; }

		/// <summary>
		/// Int buffer
		/// </summary>
		int[] IntBuffer { get; }

		/// <summary>
		/// Maximum number of bytes this waveBuffer can hold
		/// </summary>
		int MaxSize { get; }

		/// <summary>
		/// Number of valid bytes in the byte buffer
		/// </summary>
		int ByteBufferCount { get; }

		/// <summary>
		/// Number of valid bytes in the float buffer
		/// </summary>
		int FloatBufferCount { get; }

		/// <summary>
		/// Number of valid bytes in the short buffer
		/// </summary>
		int ShortBufferCount { get; }

		int IntBufferCount { get; }

	}

	/// <summary>
	/// Interface for IWavePlayer
	/// </summary>
	interface IWavePlayer : IDisposable
	{
		/// <summary>
		/// Begin playback
		/// </summary>
		void Play();

		/// <summary>
		/// Stop playback
		/// </summary>
		void Stop();

		/// <summary>
		/// Pause Playback
		/// </summary>
		void Pause();

		/// <summary>
		/// Initialize the WaveProvider
		/// </summary>
		void Init(IWaveProvider waveProvider);

		/// <summary>
		/// Playback State
		/// </summary>
		PlaybackState PlaybackState { get; }

		/// <summary>
		/// Volume for this device 1.0 is full scale
		/// </summary>
		float Volume { get; set; }

		/// <summary>
		/// Indicates playback has stopped automatically
		/// </summary>
		event EventHandler PlaybackStopped;
	}

	/// <summary>
	/// This is the capture counterpart to IWavePlayer. RecordingStopped marks the point when all
	/// data has been received, so DataAvailable may still be raised after StopRecording is called.
	/// </summary>
	interface IWaveIn : IDisposable
	{
		/// <summary>
		/// The format is settable here, whereas IWaveProvider exposes its format read-only.
		/// </summary>
		WaveFormat WaveFormat { get; set;}

		/// <summary>
		/// Start recording
		/// </summary>
		void StartRecording();

		/// <summary>
		/// Stop recording
		/// </summary>
		void StopRecording();

		/// <summary>
		/// Indicates recorded data is available 
		/// </summary>
		event EventHandler<WaveInEventArgs> DataAvailable;

		/// <summary>
		/// Indicates that all recorded data has now been received.  
		/// </summary>
		event EventHandler RecordingStopped;
	}

	/// <summary>
	/// Interface for IWaveProvider
	/// </summary>
	interface IWaveProvider
	{
		/// <summary>
		/// Gets the WaveFormat of this WaveProvider.
		/// </summary>
		WaveFormat WaveFormat { get; }

		/// <summary>
		/// Fill the specified buffer with wave data.
		/// </summary>
		/// <param name="buffer">The buffer to fill with wave data.</param>
		/// <param name="offset">The offset to start writing data at.</param>
		/// <param name="count">The number of bytes to read.</param>
		/// <returns>The number of bytes written, or 0 to signify the end of the wave data.</returns>
		int Read(byte[] buffer, int offset, int count);
	}
}
