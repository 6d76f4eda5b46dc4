/*
 * Tests for two ordered collections: RecentSet, which lists items newest first and caps its size,
 * and MenuItemCollection, which keeps menu items sorted, finds a default index and gives the
 * sorted place of a value.
 */
using System;
using System.Linq;
using LanbeLio.Client.Menus;
using Xunit;

namespace LanbeLio.Client.Tests
{
    public class CollectionsTests
    {
        [Fact]
        public void AReAddedItemMovesToTheFront()
        {
            var set = new RecentSet<string>();
            set.Add("a");
            set.Add("b");
            set.Add("c");
            set.Add("a");

            // Re-adding "a" moves it ahead instead of storing it twice; the order becomes a, c, b.
            Assert.Equal(new[] { "a", "c", "b" }, set);
        }

        [Fact]
        public void TheSizeTrimsTheOldestItems()
        {
            var set = new RecentSet<int>(3);
            for (int i = 1; i <= 5; i++)
            {
                set.Add(i);
            }

            // With size 3, adding 1 to 5 drops 1 and 2 and keeps the newest first; SetSize(2) then
            // trims 3.
            Assert.Equal(new[] { 5, 4, 3 }, set);

            set.SetSize(2);
            Assert.Equal(new[] { 5, 4 }, set);
        }

        [Fact]
        public void MenuItemsAreKeptInSortOrder()
        {
            var items = new MenuItemCollection();
            items.Add(new MenuItem("c", "C", 3, 0, 30));
            items.Add(new MenuItem("a", "A", 1, 0, 10));
            items.Add(new MenuItem("b", "B", 2, 0, 20));

            Assert.Equal(new[] { "a", "b", "c" }, items.Cast<MenuItem>().Select(m => m.Value));
        }

        [Fact]
        public void TheDefaultIndexIsTheSortedPlaceOfTheLowestDefaultRank()
        {
            var items = new MenuItemCollection();
            items.Add(new MenuItem("b", "B", 2, 2, 20));
            items.Add(new MenuItem("c", "C", 3, 1, 30));
            items.Add(new MenuItem("a", "A", 1, 0, 10));

            // The sorted order is a, b, c. The asserted index 2 is the place of "c", whose fourth
            // constructor argument is 1, not that of "a", whose fourth argument is 0.
            Assert.Equal(2, items.DefaultListIndex);
        }

        [Theory]
        [InlineData("b", 1)]
        [InlineData("zz", -1)]
        public void ListIndexForValueGivesTheSortedPlace(string value, int expected)
        {
            var items = new MenuItemCollection();
            items.Add(new MenuItem("b", "B", 2, 0, 20));
            items.Add(new MenuItem("a", "A", 1, 0, 10));

            // "b" sits after "a" at index 1; a value not in the list gives -1.
            Assert.Equal(expected, items.ListIndexForValue(value));
        }

        [Fact]
        public void OnlyMenuItemsCanBeAdded()
        {
            // Add takes an object, so passing a string compiles; the collection throws
            // ArgumentException at run time.
            Assert.Throws<ArgumentException>(() => new MenuItemCollection().Add("a"));
        }
    }
}
