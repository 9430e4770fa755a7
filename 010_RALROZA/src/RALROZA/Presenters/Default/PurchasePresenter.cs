using Common.Communication;
using RALROZA.Common;
using RALROZA.Communication;
using RALROZA.Model.Interfaces.Configuration;

namespace RALROZA.Presenters.Default
{
	/// <summary>
	/// Store purchases made through a platform's own billing, confirmed with the server.
	/// </summary>
	public class PurchasePresenter
	{
		private readonly IConfiguration configuration;
		private readonly ISyncManager syncManager;
		private readonly ILogManager log;
		private readonly string productIdPrefix;
		private readonly string language;

		public PurchasePresenter(IConfiguration configuration, ISyncManager syncManager, string productIdPrefix, string language, ILogManager log)
		{
			this.configuration = configuration;
			this.syncManager = syncManager;
			this.log = log;
			this.productIdPrefix = productIdPrefix;
			this.language = language;
		}

		/// <summary>
		/// Has the server credit a pack the store has charged for, under the sync manager's session.
		/// </summary>
		public IExecuteCreditPurchaseIntentResponse ExecuteCreditPurchaseIntent(string creditPackId, string transactionId, Marketplace market)
		{
			IExecuteCreditPurchaseIntentResponse response = syncManager.ExecuteCreditPurchaseIntent(syncManager.Session, creditPackId, transactionId, market, out StatusCode status);
			if (status != StatusCode.Success)
			{
				log.Error("Could not execute the credit purchase of " + creditPackId + ". Status was " + status);
			}

			return response;
		}
	}
}
