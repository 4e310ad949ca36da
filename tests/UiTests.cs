/*
 * Tests the lab's bag slot rules and the deploy view's items, each on a new save that the
 * constructor starts, since xUnit builds a new instance for every test. Find uses Transform.Find
 * under UIRoot, which also reaches inactive objects, and Drag runs half a second after each drop.
 * The lab test pushes the lab context itself and pops it in finally. The deploy tests either push
 * their context or click the menu's button.
 */
using UnityEngine;
using Xunit;
using ZendaRa;

/// <summary>
/// The rules of the lab's bag slots (BagItem) and of the deploy items (MonsterDeployItem).
/// </summary>
[Collection("Engine")]
public class UiTests
{
    readonly Profile profile;

    public UiTests()
    {
        HomeStartTests.StartHomeScene(1f);
        profile = GameData.Instance.profileList[0];
    }

    static GameObject Find(string path)
    {
        return GameObject.Find("UIRoot").transform.Find(path).gameObject;
    }

    static void Drag(string from, string to)
    {
        StandIn.Drag(Find("MonsterLabView/" + from), Find("MonsterLabView/" + to));
        StandIn.Run(0.5f);
    }

    [Fact]
    public void ShopMonstersAreBoughtMovedToTheMergeSlotsAndSold()
    {
        // No tutorial hand; the lab is popped at the end, so no listener outlives the test.
        PlayerPrefs.SetInt("directover", 1);
        PlayerPrefs.SetInt("CompoundOver", 1);
        // Pushing the context opens the lab without the menu button, and one Step shows it.
        Singleton<ContextManager>.Instance.Push(new MonsterLabContext());
        StandIn.Step();
        try
        {
            int coins = profile.Coins;
            int owned = profile.AlreadyOwnedMonster.Length;
            int price = (int)GameData.Instance.globalDataDictionary["20"].value[0];

            // owned is the index just past the last owned monster, so the bought monster is
            // appended at the end of the list.
            Drag("ShopPanel/14", "OwnedMonsterPanel/MonsterPanel/" + owned);
            Assert.Equal(coins - price, profile.Coins);
            Assert.Equal("100", profile.AlreadyOwnedMonster[owned]);

            // A drop on a full slot changes nothing.
            Drag("ShopPanel/15", "OwnedMonsterPanel/MonsterPanel/0");
            Assert.Equal(coins - price, profile.Coins);

            // Moving into merge slot 12 takes the monster off the owned list, sets the pool's ID
            // and stores it as the left merge input.
            Drag("OwnedMonsterPanel/MonsterPanel/" + owned, "ComposePanel/12");
            Assert.Equal(owned, profile.AlreadyOwnedMonster.Length);
            Assert.Equal(100, DragBagItemPool.Instance[12].ID);
            Assert.Equal(100f, PlayerPrefs.GetFloat("CurrentLeftComposeID"));

            // Dropping on slot 16 sells the monster: merge slot 12 empties and its selling price
            // is paid back.
            Drag("ComposePanel/12", "16");
            Assert.Equal(-1, DragBagItemPool.Instance[12].ID);
            Assert.Equal(coins - price + GameData.Instance.monsterDataDictionary["100"].SellingPrice, profile.Coins);
        }
        finally
        {
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    [Fact]
    public void AClickOnADeployItemTakesTheMonsterOutOfTheTeamOrPutsItBack()
    {
        // The team entry is the first owned ID with "01" appended.
        profile.BattleMonster = new[] { profile.AlreadyOwnedMonster[0] + "01" };
        Singleton<ContextManager>.Instance.Push(new DeployViewContext());
        GameObject lower = Find("DeployView/TheArmyYouHave/Scroll/Mask/RollGrid/MonsterUnderLine0");

        // These clicks have no Run after them, so the asserts rely on the click handlers acting at
        // once.
        StandIn.Click(lower);
        Assert.Empty(profile.BattleMonster);
        Assert.False(Find("DeployView/ShowPanel/MonsterUpLine0").activeSelf);

        StandIn.Click(lower);
        Assert.Equal(new[] { profile.AlreadyOwnedMonster[0] + "01" }, profile.BattleMonster);
        // A click on the fielded monster takes it off again.
        StandIn.Click(Find("DeployView/ShowPanel/MonsterUpLine0"));
        Assert.Empty(profile.BattleMonster);
    }

    [Fact]
    public void TheTeamViewsRowOfOwnedMonstersSettlesOnTheNearestItem()
    {
        StandIn.Click(Find("HomeSceneMainMenuView/embattle"));
        StandIn.Run(0.5f);
        RectTransform row = (RectTransform)Find("DeployView/TheArmyYouHave/Scroll/Mask/RollGrid").transform;
        float spacing = row.GetComponent<RollHelper>().itemSpacing;

        // Moved 1.3 spacings to the left, the row must settle on the nearer item at exactly one
        // spacing; eight seconds gives the motion time to end.
        row.anchoredPosition = new Vector2(-1.3f * spacing, 0f);
        StandIn.Run(8f);
        // Precision 0 compares the positions rounded to whole units.
        Assert.Equal(-spacing, row.anchoredPosition.x, 0);
    }
}
