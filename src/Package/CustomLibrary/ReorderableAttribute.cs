using UnityEngine;
namespace Package.CustomLibrary
{
    /// <summary>
    /// Makes the list reordable in Inspector.
    /// </summary>
    public class ReorderableAttribute : PropertyAttribute
    {
        public string ElementHeader { get; protected set; }

        /// <summary>
        /// Preferably if Element0 will be shown by default or, in case, only if the user chose it
        /// </summary>
        public bool HeaderZeroIndex { get; protected set; }

        /// <summary>
        /// If every item inside the list must be one-lined or not
        /// </summary>
        public bool ElementSingleLine { get; protected set; }

        public ReorderableAttribute()
        {
            // The parameterless form shows no header text and does not show Element0 by default.
            ElementHeader = string.Empty;
            HeaderZeroIndex = false;
            ElementSingleLine = false;
        }

        /// <summary>
        /// Defaults differ from the parameterless form: giving a header turns HeaderZeroIndex on
        /// unless false is passed.
        /// </summary>
        public ReorderableAttribute(string headerString, bool isZeroIndex = true, bool isSingleLine = false)
        {
            ElementHeader = headerString;
            HeaderZeroIndex = isZeroIndex;
            ElementSingleLine = isSingleLine;
        }

    }
}
