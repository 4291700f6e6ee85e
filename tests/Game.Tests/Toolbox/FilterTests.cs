/*
 * Checks that FilteredCollection passes additions to its source list only when its filter accepts
 * them. The composite filter combines an on/off toggle with the exclusion of 2. A null filter
 * admits everything.
 */
using System.Collections.Generic;
using Collections.Filtering.Extensions;
using Collections.Filtering.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class FilterTests
    {
        [Fact]
        public void FilteredCollectionAddsOnlyWhatItsFilterAccepts()
        {
            var toggle = new ToggleFilter<int>(true);
            var filter = new CompositeFilter<int> { toggle, new ExcludeFilter<int>(2) };
            var source = new List<int>();
            var collection = new FilteredCollection<int>(source, filter);

            collection.Add(1);
            collection.Add(2);
            toggle.IsOpen = false;
            // The exclude filter refused 2, and the closed toggle refuses 3, leaving only [1].
            collection.Add(3);
            Assert.Equal(new[] { 1 }, source);

            collection.Filter = null;
            // With no filter, 2 now reaches the source.
            collection.Add(2);
            Assert.Equal(new[] { 1, 2 }, source);

            toggle.IsOpen = true;
            // With the toggle open again, filtering [1, 2, 3] drops only 2.
            Assert.Equal(new[] { 1, 3 }, filter.FilterCollection(new[] { 1, 2, 3 }));
        }
    }
}
