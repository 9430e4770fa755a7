using System;

namespace RALROZA.Interfaces
{
    /// <summary>
    /// Provides cross-platform print capabilities.
    /// IMPORTANT: Must be kept aligned with PrintHandler.js (in the bridge).
    /// </summary>
    public interface IPrintHandler
    {
        void Initialize(object browser);

        /// <summary>
        /// completionAction runs after the PDF is ready, so SavePDF and DeletePDF belong after it.
        /// </summary>
        void GeneratePDF(Action completionAction);

        void DeletePDF();

        void SavePDF();

        void PrintWebview();
    }
}
