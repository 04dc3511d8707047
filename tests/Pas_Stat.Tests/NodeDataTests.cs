/*
 * Checks that NodeData recomputes Level from a node's position under its current root, and Levels
 * as the depth of its subtree. Both are checked when an already built subtree is attached and
 * again after it is detached.
 */
using Xunit;

namespace Pas_Stat.Tests
{
    public class NodeDataTests
    {
        [Fact]
        public void A_built_subtree_takes_its_levels_from_where_it_is_added_and_removed()
        {
            NodeData ward = new NodeData();
            NodeData doctor = new NodeData();
            NodeData detail = new NodeData();
            ward.Add(doctor);
            doctor.Add(detail);
            NodeData division = new NodeData();
            division.Add(new NodeData());

            NodeData root = new NodeData();
            root.Add(division);
            division.Insert(0, ward);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { root.Level, division.Level, ward.Level, doctor.Level, detail.Level });
            Assert.Equal(new[] { 5, 4, 3 }, new[] { root.Levels, division.Levels, ward.Levels });

            // Removing ward makes it a root again, so its subtree takes levels 1 to 3. Root's
            // depth falls to 3, now reached only through division's other child.
            division.Remove(ward);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { ward.Level, doctor.Level, detail.Level });
            Assert.Equal(new[] { 3, 2 }, new[] { root.Levels, division.Levels });
            Assert.Null(ward.parentData);
        }
    }
}
