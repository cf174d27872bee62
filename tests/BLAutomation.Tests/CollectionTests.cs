/*
 * Tests the record collection that BLAutomation.InstantiateCollection builds. A value set for a
 * known record reads back, and a record never set reads 0. Ids the collection has no record for
 * are handed to an optional fallback store, or dropped when there is none. A get or set forward on
 * a record takes the place of its stored value.
 */
using System.Collections.Generic;
using Behave.Runtime;
using Xunit;
using CollectionType = BLAutomation.CollectionType;
using RecordType = BLAutomation.RecordType;

public class CollectionTests
{
    /// <summary>
    /// Other is 99, an id these tests expect NewCollection1 to have no record for.
    /// </summary>
    const int Plant = (int)RecordType.PlantCheckDone, Harvest = (int)RecordType.HarvestCheckDone, Other = 99;

    [Fact]
    public void RecordsReadBackWhatIsSet()
    {
        ICollection records = BLAutomation.InstantiateCollection(CollectionType.NewCollection1);
        records.Set(Plant, 2f);
        Assert.Equal(2f, records.Get(Plant));
        Assert.Equal(0f, records.Get(Harvest));
    }

    [Fact]
    public void OtherIdsGoToTheFallback()
    {
        ICollection alone = BLAutomation.InstantiateCollection(CollectionType.NewCollection1);
        alone.Set(Other, 4f);
        // With no fallback, the set is lost, Get answers -1 and SetForward reports false.
        Assert.Equal(-1f, alone.Get(Other));
        Assert.False(alone.SetForward(Other, null, null));

        Store fallback = new Store();
        ICollection records = BLAutomation.InstantiateCollection(CollectionType.NewCollection1, fallback);
        records.Set(Other, 4f);
        // The value lands in the fallback's dictionary, so both Set and Get pass through to it.
        Assert.Equal(4f, fallback.Values[Other]);
        Assert.Equal(4f, records.Get(Other));
        Assert.True(records.SetForward(Other, null, null));
    }

    /// <summary>A fallback that holds any id.</summary>
    class Store : ICollection
    {
        public readonly Dictionary<int, float> Values = new Dictionary<int, float>();
        /// <summary>
        /// Indexes the dictionary directly, so reading an id that was never set throws
        /// KeyNotFoundException.
        /// </summary>
        public float Get(int id) { return Values[id]; }
        public void Set(int id, float value) { Values[id] = value; }
        public bool SetForward(int id, GetForward get, SetForward set) { return true; }
    }

    [Fact]
    public void ForwardsAnswerInsteadOfTheStoredValue()
    {
        ICollection records = BLAutomation.InstantiateCollection(CollectionType.NewCollection1);
        float received = 0f;
        Assert.True(records.SetForward(Harvest, (c, id) => id * 10f, (c, id, value) => received = value));
        records.Set(Harvest, 3f);
        Assert.Equal(3f, received);
        // The get forward answers id * 10, so 160 means Harvest's id is 16; the 3f set earlier
        // went only to the set forward.
        Assert.Equal(160f, records.Get(Harvest));
    }
}
