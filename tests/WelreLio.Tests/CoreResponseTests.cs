using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreResponseTests
    {
        // A result made from error messages is no success; handed on as another call's result, it keeps its errors.
        [Fact]
        public void ErrorResult_IsNoSuccess_AndKeepsItsErrorsWhenConverted()
        {
            var failed = StringResult.Failure("brain not found");
            Assert.False(failed.IsSuccess());

            var handedOn = failed.ConvertTo<IdListResult>();
            Assert.False(handedOn.IsSuccess());
            Assert.Equal(new List<string> { "brain not found" }, handedOn.Errors);
            Assert.Null(handedOn.Ids);
        }

        // A result without messages still fails when its status says so, and SetError replaces the messages.
        [Fact]
        public void ResultWithErrorStatus_HasErrors_EvenWithoutMessages()
        {
            var result = StringResult.Create("ok");
            Assert.True(result.IsSuccess());

            result.Status = ResultStatus.Error;
            Assert.True(result.HasFailed());

            result.Errors.Add("first");
            result.SetError("second");
            Assert.Equal(new List<string> { "second" }, result.Errors);
            Assert.Equal(ResultStatus.Error, result.Status);
        }

        // A rooted path joins its parts under its root; parts that cannot be joined give the empty path.
        [Fact]
        public void RootedPath_JoinsItsParts_AndIsEmptyWhenAPartIsMissing()
        {
            var path = RootedPath.FromRelative("brains", "b1", "data.db");
            Assert.Equal(PathRoot.Relative, path.Root);
            Assert.Equal(System.IO.Path.Combine("brains", "b1", "data.db"), path.Value);
            Assert.False(path.IsEmpty);

            Assert.True(RootedPath.FromAbsolute("/data", null).IsEmpty);
        }
    }
}
