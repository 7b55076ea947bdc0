/*
 * Captures the source location of one stack frame, or nothing when the frame carries no file name.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio._____x__x__x__xxx_______.__xxxxx_xxx_x___x__x
{
   [DataContract]
   public sealed class StackFrameFileInfo
   {
      internal static StackFrameFileInfo FromStackFrame(StackFrame frame)
      {
         var fileName = frame.GetFileName();

         // A frame without a file name yields null, so StackFrameInfo.FileInfo stays null instead
         // of holding zero line and column values.
         if(fileName == null)
            return null;

         return new StackFrameFileInfo()
         {
            ColumnNumber = frame.GetFileColumnNumber(),
            LineNumber = frame.GetFileLineNumber(),
            FilePath = fileName
         };
      }
      [DataMember(Name = "ColumnNumber")]
      public int ColumnNumber { get; set; }

      [DataMember(Name = "LineNumber")]
      public int LineNumber { get; set; }

      [DataMember(Name = "FilePath")]
      public string FilePath { get; set; }
   }
}
