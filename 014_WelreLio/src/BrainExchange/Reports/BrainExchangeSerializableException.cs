/*
 * Wraps an exception for reporting together with an origin string and an IsTerminal flag.
 * FromException copies the exception and its whole InnerException chain into linked
 * SerializableExceptionInfo records. It also keeps a reference to the original exception object.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.BrainExchange.Reports
{
	public sealed class BrainExchangeSerializableException
	{
	    private static string DecodeString( string encrypted, string key2 )
		{
		    char key = (char)(key2[0] + key2[1] + key2[2] + key2[3]);
		    
		    char[] source = encrypted.ToCharArray();
		    for (int i = 0; i < source.Length; i++)
		        source[i] = (char)(source[i] ^ (key + i * 7) % 255);
		
		    return new string(source);
		}		
		/// <summary>
		/// Like the other masked strings, this one is unmasked once, when the class is first used.
		/// </summary>
		public static readonly string ContractTypeName = DecodeString(".\0\u000BïõÜðìÌØÅ\u0096Õµ¢º", "\u000EGò#");
		
		[DataMember(Name = "ExceptionInfo")]
		public SerializableExceptionInfo ExceptionInfo { get; set; } 
		[DataMember(Name = "Exception")]
		public Exception Exception { get; set; }
		
		[DataMember(Name = "Origin")]
		public String Origin { get; set; }
		
		[DataMember(Name = "IsTerminal")]
		public Boolean IsTerminal { get; set; }
		
		public static BrainExchangeSerializableException FromException(Exception exception,String origin,Boolean isTerminal)
		{
			// The exception must be non-null, because Create dereferences it straight away.
			var exceptionInfo = SerializableExceptionInfo.Create(exception);
			var innerException = exception.InnerException; 
			var currentInfo = exceptionInfo; 
			// Walks the chain one level per pass, with currentInfo always the most recent copy, so
			// the nesting order is kept. For A wrapping B wrapping C, the result is A.Inner = B,
			// B.Inner = C and C.Inner = null.
			while (innerException != null)
			{
				currentInfo.InnerException = SerializableExceptionInfo.Create(innerException); 
				innerException = innerException.InnerException; 
				currentInfo = currentInfo.InnerException; 
			}
			return new BrainExchangeSerializableException 
			{ 
				ExceptionInfo = exceptionInfo,
				Exception = exception ,
				Origin = origin,
				IsTerminal = isTerminal,
				
			};
		}
	}
}
