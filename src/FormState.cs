/*
 * Keeps one static Form reference that any code can read or replace.
 */
using System.Windows.Forms;

namespace AmpliProgrammer
{
    public static class FormState
    {
        /// <summary>
        /// Starts null until some code assigns it.
        /// </summary>
        public static Form PreviousPage;
    }
}
