/*
 * Loads the IdCalculator scene through Session commands and checks what its browser shows. The
 * first test steps through the prefabs with the previous and next buttons, ticks an id, switches
 * to a category and toggles the UI panel. After each step it asserts names, id text, tick states,
 * label colours and board layout. The second test reads the log written in the first tenth of a
 * second, then checks that after ToggleCats a further tenth logs no "true!!".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class BrowserTests
{
    static Toggle Tick(int id) => Obj(id.ToString()).GetComponent<Toggle>();

    [Fact]
    public void TheBrowserShowsEachPrefabWithItsIdsAndListsACategory()
    {
        Session s = new Session();
        s.Run("load IdCalculator");
        GameObject[] prefabs = Game.Objects;
        Assert.Equal("Apple(Clone)", TextOf("name"));
        Assert.Equal("63-8-6-", TextOf("IdText"));
        Assert.True(Tick(63).isOn && Tick(8).isOn && !Tick(1).isOn);
        Assert.Equal(Color.red, Obj("63").transform.FindChild("Label").GetComponent<Text>().color);
        Assert.Equal(3, Board.Single().transform.localScale.x);

        s.Run("click PrevItemButton");
        Assert.Equal(prefabs.Last().name + "(Clone)", TextOf("name"));
        Assert.Equal(Color.white, Obj("63").transform.FindChild("Label").GetComponent<Text>().color);
        // From the last prefab, two steps forward land on index 1, so the browser wraps from the
        // end back to the start.
        s.Run("click NextItemButton", "click NextItemButton");
        Assert.Equal(prefabs[1].name + "(Clone)", TextOf("name"));
        s.Run("click 5");
        Assert.EndsWith("- 5", TextOf("IdText"));

        s.Run("click ToggleCats", "click 3");
        string[] animals = prefabs.Where(p => p.GetComponent<ObjectHide>().idFind.Contains(3)).Select(p => p.name + "(Clone)").ToArray();
        Assert.Equal(animals, Board.Select(g => g.name));
        Assert.True(Board[0].transform.position.y > Board.Last().transform.position.y);

        s.Run("click UIToggle", "click UIToggle");
        Assert.False(Shown("UI"));
        s.Run("click UIToggle");
        Assert.True(Shown("UI"));
    }

    [Fact]
    public void TheProbesLogWhatTheirBoundsQueriesHit()
    {
        Session s = new Session();
        string log = s.Run("load IdCalculator", "wait 0.1");
        Assert.Contains("true!!\nApple(Clone)", log.Replace("\r", ""));
        Assert.Contains("GOTCHA!!", log);
        s.Run("click ToggleCats");
        Assert.DoesNotContain("true!!", s.Run("wait 0.1"));
    }
}
