/*
 * Checks data and extension helpers without a scene. An indexed table built by OnEnable keeps the
 * first row of a repeated index and gives null for an unknown one. A UI position without a UI
 * camera is zero, and non-numeric text formats as 0.
 */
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
    public void AUIPositionWithoutAUICameraIsZero()
    {
        Assert.Equal(Vector3.zero, new Vector3(1f, 2f, 0f).ToUIPosition());
    }

    [Fact]
    public void CommaValuesReadTextThatIsNoNumberAsZero()
    {
        Assert.Equal("0", "abc".ToCommaValue());
    }
}
