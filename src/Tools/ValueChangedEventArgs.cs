/*
 * Carries the slider's category index and the list item chosen at that position to ValueChanged
 * handlers, and declares the handler delegate inside the class.
 */
using System;

namespace Tools
{
    #region ValueChanged

    public class ValueChangedEventArgs : EventArgs
    {
        private int categoryIndex;
        private object categoryValue;
        public int CategoryIndex
        {
            get { return categoryIndex; }
            set { categoryIndex = value; }
        }
        public object CategoryValue
        {
            get { return categoryValue; }
            set { categoryValue = value; }
        }

        /// <summary>
        /// Because it is nested here, subscribers refer to it as
        /// ValueChangedEventArgs.ValueChangedHandler.
        /// </summary>
        public delegate void ValueChangedHandler(object sender, ValueChangedEventArgs e);


        public ValueChangedEventArgs(int categoryIndex, object categoryValue)
        {
            CategoryIndex = categoryIndex;
            CategoryValue = categoryValue;
        }

    }
    #endregion
}
