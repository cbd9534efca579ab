/*
 * Defines a contract whose implementers hand back a single Widget from getPages.
 */
using Sce.Pss.Core;
using Sce.Pss.HighLevel.UI;

namespace ValvoNix
{
	public interface BasicBookPage{
		Widget getPages();
	}
}
