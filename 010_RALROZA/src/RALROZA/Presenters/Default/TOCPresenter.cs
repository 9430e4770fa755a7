using System.Collections.Generic;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;

namespace RALROZA.Presenters.Default
{
	/// <summary>
	/// The table of contents of one book, read from its meta content headers.
	/// </summary>
	public class TOCPresenter
	{
		private readonly IBookClass book;

		public TOCPresenter(IBookClass book)
		{
			this.book = book;
		}

		/// <summary>
		/// The children of the header rootId; -1 gives the top level.
		/// </summary>
		public IEnumerable<IExtendedHeader> GetInitialTOC(int rootId)
		{
			return rootId == -1 ? book.MetaContent.RootHeaders : book.MetaContent.GetChildrenHeadersForParent(rootId);
		}
	}
}
