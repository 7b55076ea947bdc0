/*
 * Holds a stack frame's source file path, line and column, and is created only when the frame
 * reports a file name.
 */
using System.Diagnostics;
using System.Runtime.Serialization;


namespace WelreLio.Logic
{
    [DataContract]
    public sealed class ExceptionStackFrameFileInfo
    {
        [DataMember(Name = "ColumnNumber")]
        public int ColumnNumber { get; set; }


        [DataMember(Name = "LineNumber")]
        public int LineNumber { get; set; }


        [DataMember(Name = "FilePath")]
        public string FilePath { get; set; }


        internal static ExceptionStackFrameFileInfo CreateExceptionStackFrameFileInfo(StackFrame stackFrame)
        {
            var filePath = stackFrame.GetFileName();

            // Without symbols GetFileName returns null, so the frame gets no file info instead of
            // one with zero line and column.
            if (filePath == null)
            {
                return null;
            }


            // The line and column are 0 when the frame knows the file but not the position.
            return new ExceptionStackFrameFileInfo
            {
                ColumnNumber = stackFrame.GetFileColumnNumber(),
                LineNumber = stackFrame.GetFileLineNumber(),
                FilePath = filePath
            };
        }
    }
}
