/*
 * Holds the outcome of a finished test as event data. The constructor sets only Status, so Text
 * and Name stay null and Prep stays false until their setters are called.
 */
using System;

namespace NASPT
{
    /// <summary>
    /// Normal and batch runs each have a success value and an error value. Only batch runs have a
    /// cancel value.
    /// </summary>
    public enum TestStatus
    { 
        TEST_NORMAL_SUCCESS,
        TEST_NORMAL_ERROR,
        TEST_BATCH_SUCCESS,
        TEST_BATCH_ERROR,
        TEST_BATCH_CANCEL
    }
    public class TestCompleteEventArgs : EventArgs
    {
        private TestStatus status;

        private string text;

        private string name;

        private bool prep;

        public TestCompleteEventArgs(TestStatus status)
        {
            this.status = status;
        }
        public TestStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public bool Prep
        {
            get { return prep; }
            set { prep = value; }
        }
    }
}
