/*
 * Serves the table of contents for the book bound to the request. Initialize runs the base book
 * setup and then builds a TOCPresenter over Book, so it must run before GetInitial.
 */
using System;
using RALROZA.Controllers.DTO;
using RALROZA.Controllers.Interfaces;
using RALROZA.Controllers.Requests;
using RALROZA.Controllers.Routing;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Presenters.Default;
using RALROZA.Utility.Enums;

// ReSharper disable once UnusedVariable
// ReSharper disable once UnusedParameter.Global
// ReSharper disable once InconsistentNaming

namespace RALROZA.Controllers.ViewHandlers
{
	public class TocHandler : BookRouteHandler
	{
		private TOCPresenter Presenter;
		public override void Initialize(IRequest request)
		{
			base.Initialize(request);
			Presenter = new TOCPresenter(Book);
		}

		#region View Handler Generated Methods

		#region GetInitial

		/// <summary>
		/// Returns the root nodes from GetInitialTOC(-1). A failure logs a message and the
		/// exception as two separate entries, then returns an error response.
		/// </summary>
		[ViewRoute("tableOfContents/getInitial", AuthorizationLevel.User, AuthorizationLevel.User)]
		public Response GetInitial(Request<TocGetInitial> request)
		{
			TocGetInitialR responseObj = new TocGetInitialR();
			TocGetInitial data = request.Data;

			try
			{
				responseObj.rootNodes = Presenter.GetInitialTOC(-1);
			}
			catch (Exception ex)
			{
				RALROZA.Interfaces.Service.Log.Error("Could not fetch table of contents");
				RALROZA.Interfaces.Service.Log.Error(ex);
				return request.ErrorResponse(ex);
			}

			return request.Response(responseObj);
		}

		#endregion GetInitial

		#endregion View Handler Generated Methods
	}
}
