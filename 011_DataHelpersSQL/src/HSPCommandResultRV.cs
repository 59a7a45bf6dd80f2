/*
 * Holds a command's integer return value, a status Guid and an optional message, guarded the same
 * way as the success-flag result. The parameterless constructor leaves it Invalid, and the value
 * properties throw via VerifyAvailable unless a data constructor set it Available.
 */
using bratalio;


#pragma warning disable CS8603  // "Possible null reference return".
namespace DataHelpers.SQL
{
	[h_db_orm_type]
	public class HSPCommandResultRV
	{
		private readonly int  _retValue;
		private readonly Guid  _status;

		private readonly string?  _outMessage;


		public HSPResultStateForm  StateForm { get; }


		public bool  IsAvailable => StateForm == HSPResultStateForm.Available;

		public int  RetValue
		{
			get
			{
				VerifyAvailable();

				return _retValue;
			}
		}

		[opt_value]
		public Guid  Status
		{
			get
			{
				VerifyAvailable();

				return _status;
			}
		}

		public string?  OutMessage
		{
			get
			{
				VerifyAvailable();

				return _outMessage;
			}
		}


		/// <summary>
		/// Unlike an error message keyed on success, this ignores RetValue: any null message
		/// becomes the not-provided placeholder, even for a normal return.
		/// </summary>
		public string  OutMessageAsError => OutMessage ?? HSPResultErrorMsg.ErrorMessageNotProvided;


		[strict_result]
		public string  StrictOutMessage => OutMessage ?? throw HSPResultError.OutMessageUnavailable;


		/// <summary>
		/// Leaves the instance Invalid, so every guarded read throws Unavailable.
		/// </summary>
		public HSPCommandResultRV() => StateForm = HSPResultStateForm.Invalid;

		public HSPCommandResultRV(HSPResultParameters resultParams)
		{
			StateForm = HSPResultStateForm.Available;

			_retValue	= HSP.RetValue(resultParams);
			_outMessage	= HSP.OutMessage(resultParams);
			_status		= HSP.Status(resultParams);
		}

		public HSPCommandResultRV(int retValue, Guid status, string? outMessage)
		{
			StateForm = HSPResultStateForm.Available;

			_retValue	= retValue;
			_status		= status;
			_outMessage	= outMessage;
		}


		public void VerifyAvailable() { if(StateForm != HSPResultStateForm.Available) throw HSPResultError.Unavailable; }
	}
}
#pragma warning restore CS8603
