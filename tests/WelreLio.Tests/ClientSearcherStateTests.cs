using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Searching;
using Xunit;

namespace WelreLio.Tests
{
    public class ClientSearcherStateTests
    {
        // The searcher's state counts failures; the 30th in a row resets it once with a probe search across brains
        // (100 results), and further failures within the next minutes start no second reset.
        [Fact]
        public void ThirtiethFailure_ProbesTheSearcherOnce()
        {
            WelreLio.Searching.ISearcher searcher = DispatchProxy.Create<WelreLio.Searching.ISearcher, RecordingSearcher>();
            var calls = ((RecordingSearcher)(object)searcher).Calls;
            var status = new SearcherStateStatus(searcher);

            for (int i = 0; i < 29; i++)
                status.RegisterFailure();
            Assert.Empty(calls);

            status.RegisterFailure();
            Assert.Equal(30, status.FailureCount);
            Assert.Single(calls);
            Assert.Equal("SearchAcrossBrainsAsync", calls[0].Name);
            Assert.Equal(100, calls[0].Args[1]);
            Assert.Equal(Guid.Empty, calls[0].Args[2]);

            status.RegisterFailure();
            Assert.Single(calls);

            status.ResetFailures();
            Assert.Equal(0, status.FailureCount);
        }

        public class RecordingSearcher : DispatchProxy
        {
            public List<(string Name, object[] Args)> Calls { get; } = new List<(string, object[])>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Calls.Add((targetMethod.Name, args));
                Type type = targetMethod.ReturnType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, new object[] { null });
                return type == typeof(Task) ? Task.CompletedTask : null;
            }
        }
    }
}
