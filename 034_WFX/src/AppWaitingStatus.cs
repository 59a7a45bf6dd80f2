namespace WFX
{
	/// <summary>Represents the current status of an application which is paused, and waiting for input from the user.</summary>
	public class AppWaitingStatus
	{
		/// <summary>Represents the state where the application is "neutral" (i.e. not currently waiting for anything).</summary>
		public static readonly AppWaitingStatus Neutral = new AppWaitingStatus();


		// Private fields.

		// This class is more commonly used when disaptching from another thread, so call the variables 'caption' and 'data' a little more cogently.

		internal string _Caption_;
		/// <summary>
		/// Left null when the neutral constructor is used, so Neutral always carries a null caption
		/// and null data.
		/// </summary>
		internal object _Data_;
		/// <summary>
		/// Never set by the constructors shown; a new status always starts with this as false.
		/// </summary>
		internal bool _IsSuspended_;


		// Public properties.

		/// <summary>Gets the caption describing the status.</summary>
		public string Caption => _Caption_;

		/// <summary>Gets the data describing the status.</summary>
		public object Data => _Data_;

		/// <summary>Gets a value indicating whether the waiting state was suspended by an event handler.</summary>
		public bool IsSuspended => _IsSuspended_;


		// Constructors.

		static AppWaitingStatus()
		{
			// Runs once, before Neutral is created or any member of this class is first used.
			WFX_Library.Access();
		}

		/// <summary>Initializes a neutral <see cref="AppWaitingStatus"/>.</summary>
		public AppWaitingStatus() { }


		/// <summary>Initializes a new instance of the <see cref="AppWaitingStatus"/> class.</summary>
		/// <param name="caption">A brief description of the status.</param>
		/// <remarks>As a shortcut, this constructor is equivalent to <c>AppWaitingStatus(caption, null)</c>.</remarks>
		public AppWaitingStatus([CommonHelpers.HOptional] string caption) : this(caption, null) { }

		/// <summary>Initializes a new instance of the <see cref="AppWaitingStatus"/> class.</summary>
		/// <param name="caption">A brief description of the status.</param>
		/// <param name="data">Any object carrying data related to the status.</param>
		public AppWaitingStatus([CommonHelpers.HOptional] string caption, [CommonHelpers.HOptional] object data)
		{
			_Caption_ = caption;
			_Data_ = data;
		}


		// Internal methods.

		internal AppWaitingStatus Duplicate()
		{
			// Shallow copy: the copy shares the same Data object, so changes made through one
			// status's data are seen through the other.
			return (AppWaitingStatus)MemberwiseClone();
		}
	}
}
