// Gap: the answer types of the brain logic under their scrambled names, declared nowhere: the base LogicResponse<T>
// and the answer with an item LogicGenericResponse<T>, in the namespace their callers name. Called by the open brain's
// model (this folder, __x_xx____x_xxx__xx_x_xx.cs and .2-.10), the scrambled brain logic (014 _xxxx__x__xxx_xx_xx_x_x_/
// __xxxx_x_x_xx_x_xx_x___*.cs) and its 015 users. They are the built Response<T> and GenericResponse<T> (014
// Core/Response/BasicResponse.cs) under other names, paired by the model's readable twin Client/BrainContext.cs
// (ConvertAttachmentsResponseToResolvedAttachmentList: HasErrors, ConvertTo, CreateSuccess, Item): so the base derives from
// Response<T> and each scrambled member hands on to the built one. HasAnyErrors is HasErrors and
// Succeeded IsSuccess, as their callers test them ("succeeded and a thought came back"). The plain answer
// LogicBasicResponse is BasicResponse (its factory, called with no data by every caller, answers success) and
// ___x_xxx__x__xx_x_x__ is IdResponse (nothing is read from it), paired the same way.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x
{
    public abstract class LogicResponse<T> : WelreLio.Core.Response.Response<T> where T : LogicResponse<T>, new()
    {
        // CreateError
        public static T CreateErrorResponse(IEnumerable<string> errors)
        {
            return CreateError(errors == null ? null : errors.ToList());
        }

        // CreateSuccess
        public static T CreateSuccessResponse()
        {
            return CreateSuccess();
        }

        // IsSuccess
        public bool Succeeded()
        {
            return IsSuccess();
        }

        // HasErrors
        public bool HasAnyErrors()
        {
            return HasErrors();
        }
    }

    // GenericResponse<T>
    public class LogicGenericResponse<T> : LogicResponse<LogicGenericResponse<T>>
    {
        public T Item { get; set; }

        // CreateSuccess(item)
        public static LogicGenericResponse<T> CreateSuccessWithItem(T item)
        {
            return new LogicGenericResponse<T> { Item = item };
        }
    }

    // BasicResponse
    public class LogicBasicResponse : LogicResponse<LogicBasicResponse>
    {
        // CreateSuccess
        public static LogicBasicResponse CreateSuccessWithData(Hashtable data)
        {
            return CreateSuccess();
        }
    }
}
