/*
 * Tests the two-player mode, where each player plays a timed turn on a fresh board and the result
 * compares match counts. Match plays both turns with the given number of finds, ends each turn
 * with a 61-second wait and hands over with Player2Button.
 */
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Session;

public class TwoPlayerTests
{
    // Plays player 1's turn with the given finds, hands over, and plays player 2's turn.
    static Session Match(int p1Finds, int p2Finds)
    {
        Session s = new Session();
        s.Run("click PlayButton", "click 2PlayersButton");
        s.Play();
        s.Find(p1Finds);
        // The 61 seconds outlast the 60-second turn, and the further 3 seconds let the new board
        // settle before player 2 is clicked.
        s.Run("wait 61", "wait 3", "click Player2Button");
        s.Play();
        s.Find(p2Finds);
        s.Run("wait 61", "wait 2");
        return s;
    }

    [Fact]
    public void EachPlayerPlaysATurnOnAFreshBoard()
    {
        Session s = new Session();
        s.Run("click PlayButton", "click 2PlayersButton", "wait 0.1");
        Assert.True(Shown("P1board") && Shown("P1Bar"));
        Assert.False(Shown("P2board") || Shown("P2Bar") || Shown("EndOfTime"));
        s.Run("wait 3", "key Escape");
        Assert.Equal(3, Rows.Length);
        s.Play();
        GameObject first = Board[0];
        int[] p1Rows = Rows;
        s.Find(1);
        s.Run("wait 61");
        Assert.True(Shown("EndOfTime"));
        s.Run("wait 3");
        // A destroyed Unity object compares as false, so this shows player 1's board was replaced,
        // and the new board has 200 objects.
        Assert.False(first);
        Assert.Equal(200, Board.Count);
        s.Run("click Player2Button");
        Assert.Equal("60", TextOf("TimeText"));
        Assert.True(Shown("P2board") && Shown("P2Bar"));
        Assert.False(Shown("P1board") || Shown("P1Bar") || Shown("EndOfTime"));
        Assert.Equal(3, Rows.Length);
        Assert.NotEqual(p1Rows, Rows);
        s.Play();
        s.Find(2);
        Assert.Contains("Score: P1-1 P2: 2", s.Run("wait 61", "wait 2"));
    }

    [Fact]
    public async Task Player2ClickedWhileTheNewBoardSettlesGetsRowsFromThatBoard()
    {
        Session s = new Session();
        s.Run("click PlayButton", "click 2PlayersButton");
        s.Play();
        s.Run("wait 61", "wait 1.5");
        // The click must come back: drawing from a board that is not counted yet never ends.
        Task click = Task.Run(() => s.Run("click Player2Button"));
        Assert.Same(click, await Task.WhenAny(click, Task.Delay(10000)));
        Assert.Equal(3, Rows.Length);
        Assert.All(Rows, id => Assert.True(Game.TotalObjectToFind[id] > 0));
    }

    [Theory]
    [InlineData(1, 0, "p1")]
    [InlineData(0, 1, "p2")]
    [InlineData(1, 1, "draw")]
    public void TheResultGoesToTheOneWithMoreMatches(int p1Finds, int p2Finds, string result)
    {
        // One find against none wins for that player, and one each is a draw.
        Match(p1Finds, p2Finds);
        Assert.True(Shown(result));
        foreach (string other in new[] { "p1", "p2", "draw" })
            Assert.Equal(other == result, Shown(other));
        Assert.True(Shown("Panel") && !Shown("NextLevel"));
    }
}
