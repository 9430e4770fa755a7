/*
 * Holds one spine entry as an integer document, integer id and string value, and implements
 * ISpineDoc with a dispose pattern whose base cleanup does nothing.
 */
using RALROZA.Model.Interfaces.Content;

namespace RALROZA.Model
{
    public class SpineDoc : ISpineDoc
    {
        public SpineDoc()
        {
            
        }
        public void Dispose()
        {
            Dispose(true);
        }
        ~SpineDoc()
        {
            Dispose(false);
        }

        /// <summary>
        /// Both Dispose() and the finalizer route here, with disposing true only from Dispose(), so
        /// overriding classes can tell which path called them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            
        }

        #region Public Properties

        public int Document { get; set; }
        public int Id { get; set; }
        public string Value { get; set; }
        public void AppendToStringBuilder( System.Text.StringBuilder sb )
        {
            throw new System.NotImplementedException("");
        }

        #endregion // Public Properties
    }
}
