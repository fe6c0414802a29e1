using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestCollectionOrderer("Tests.ByNameOrderer", "Tests")]

namespace Tests
{
    /// <summary>
    /// Runs test cases by method name and the shared "Services" collection last, since the add-in's
    /// shutdown closes the log that other tests read.
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer, ITestCollectionOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name);
        }

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName == "Services" ? 1 : 0);
        }
    }
}
