using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataAndExtensionTests
{
    [Fact]
    public void IndexedTableKeepsTheFirstRowOfARepeatedIndex()
    {
        var table = ScriptableObject.CreateInstance<NexusBuiltinLocalizationTextDataTable>();
        table.array = new[]
        {
            new NexusBuiltinLocalizationTextData { index = "ok", eng = "first" },
            new NexusBuiltinLocalizationTextData { index = "ok", eng = "second" },
        };
        table.OnEnable();

        Assert.Equal("first", table.GetDataByIndex("ok").eng);
        Assert.Null(table.GetDataByIndex("missing"));
    }

    [Fact]
    public void ExtensionsGiveTheirStatedOutputs()
    {
        Assert.Equal(string.Format("{0:n0}", 1234567), "1234567".ToCommaValue());
        Assert.Equal("0", "abc".ToCommaValue());

        Assert.Equal("1h 5m", new TimeSpan(1, 5, 30).GetTimeSpanString());
        Assert.Equal("1h ", TimeSpan.FromHours(1).GetTimeSpanString());
        Assert.Equal("2m 3s", new TimeSpan(0, 2, 3).GetTimeSpanString());
        Assert.Equal("", TimeSpan.Zero.GetTimeSpanString());

        var list = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(2, "a"), new KeyValuePair<int, string>(1, "b"), new KeyValuePair<int, string>(2, "c"),
        };
        list.BubbleSort((x, y) => x.Key.CompareTo(y.Key));
        Assert.Equal(new[] { "b", "a", "c" }, list.ConvertAll(p => p.Value));
    }
}
