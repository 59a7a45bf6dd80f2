/*
 * Tests for bratalio's collection helpers: ListSet and its unique, insertion-ordered values,
 * static list and enumerable helpers, conditional value replacement, array membership search, and
 * TypifiedEnumerable built over an untyped ArrayList.
 */
using System;
using System.Collections.Generic;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>Collections: sets, lists, enumerables and value lookups.</summary>
public class CollectionsTests
{
    [Fact]
    public void ListSet_keeps_each_value_once()
    {
        var set = new ListSet<string>();
        // Include returns true only when the value was added; a repeat returns false and leaves
        // the set unchanged.
        Assert.True(set.Include("a"));
        Assert.False(set.Include("a"));
        set.IncludeValues(new[] { "b", "b", "c" });
        // Duplicates within IncludeValues are dropped too, and the values keep the order they were
        // first added in.
        Assert.Equal(new[] { "a", "b", "c" }, set.ToArray());
        Assert.True(set.Exclude("b"));
        Assert.False(set.Exclude("b"));
    }

    [Fact]
    public void List_and_enumerable_helpers()
    {
        var items = new List<string> { "x", "y" };
        Assert.Equal("y", list.LastOrNull(items));
        Assert.True(list.RemoveLast(items) && list.RemoveLast(items));
        Assert.False(list.RemoveLast(items, throwIfEmpty: false));
        // On an empty list, RemoveLast returns false only when throwIfEmpty is false; by default
        // it throws ArgumentException.
        Assert.Throws<ArgumentException>(() => list.RemoveLast(items));
        Assert.Equal(3, enumerable.Count(new[] { 1, 2, 3 }));
        Assert.Equal(2, enumerable.FindIndex(new[] { "a", "b", "c" }, s => s == "c"));
        Assert.Equal(3, val.Or(0, 3, 5));
        // The first argument is searched for among the rest: 2 is at index 1 of (1, 2, 3).
        Assert.Equal(1, ops.IndexOf(2, 1, 2, 3));
    }

    [Fact]
    public void ReplaceValue_swaps_only_a_matching_value()
    {
        int x = 5;
        val.ReplaceValue(ref x, 5, 7);
        // The second call expects 5, but x is already 7, so nothing changes.
        val.ReplaceValue(ref x, 5, 9);
        Assert.Equal(7, x);
        string s = "a";
        ops.ReplaceValue(ref s, "a", "b");
        ops.ReplaceValue(ref s, "a", "c");
        Assert.Equal("b", s);
    }

    [Fact]
    public void array_Contains_finds_a_value_in_an_unsorted_array()
    {
        var items = new[] { 3, 1, 2 };
        Assert.True(array.Contains(items, 3));
        Assert.True(array.Contains(items, 3, 0));
        Assert.True(array.Contains(items, 3, 0, 3));
        Assert.True(array.Contains_O(items, 3));
        Assert.True(array.Contains_O(new object[] { 1, "a" }, "a"));
    }

    [Fact]
    public void TypifiedEnumerable_can_be_walked_twice()
    {
        var items = new TypifiedEnumerable<int>(new System.Collections.ArrayList { 1, 2 });
        Assert.Equal(new[] { 1, 2 }, items);
        // Walking the items a second time yields the same values, so the wrapped source can be
        // enumerated more than once.
        Assert.Equal(new[] { 1, 2 }, items);
    }
}
