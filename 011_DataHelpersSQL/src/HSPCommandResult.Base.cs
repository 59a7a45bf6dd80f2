/*
 * Wraps the outcome of a command as a success flag, a status Guid and an optional message, plus a
 * state that says whether those values were ever set. Both data constructors mark the object
 * Available, while the parameterless one marks it Invalid. On an Invalid object, Success, Status,
 * OutMessage and everything built on them throw through VerifyAvailable.
 */
using bratalio;


#pragma warning disable CS8603  // "Possible null reference return".
namespace DataHelpers.SQL
{
	[h_db_orm_type]
	public class HSPCommandResult
	{
		private readonly bool  _success;
		private readonly Guid  _status;

		private readonly string?  _outMessage;


		public HSPResultStateForm  StateForm { get; }


		public bool  IsAvailable => StateForm == HSPResultStateForm.Available;

		public bool  Success
		{
			get
			{
				VerifyAvailable();

				return _success;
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


		public string  ErrorMessage
		{
			get
			{
				string	res;


				// Success is read first, so an Invalid result throws here. A failed result with a
				// null message yields the not-provided placeholder.
				if(!Success)	res = OutMessage ?? HSPResultErrorMsg.ErrorMessageNotProvided;
				else			res = HSPResultErrorMsg.NoError;


				return res;
			}
		}


		[strict_result]
		public string  StrictOutMessage => OutMessage ?? throw HSPResultError.OutMessageUnavailable;


		public HSPCommandResult() => StateForm = HSPResultStateForm.Invalid;

		public HSPCommandResult(HSPResultParameters resultParams)
		{
			StateForm = HSPResultStateForm.Available;

			_success	= HSP.Success(resultParams);
			_status		= HSP.Status(resultParams);
			_outMessage	= HSP.OutMessage(resultParams);
		}

		public HSPCommandResult(bool success, Guid status, string? outMessage)
		{
			StateForm = HSPResultStateForm.Available;

			_success	= success;
			_status		= status;
			_outMessage	= outMessage;
		}


		public void VerifyAvailable() { if(StateForm != HSPResultStateForm.Available) throw HSPResultError.Unavailable; }
	}
}
#pragma warning restore CS8603
