/*
 * Pushes and pops contexts on the shared ContextManager and checks the views they show under
 * UIRoot. xUnit makes a new instance for each test, so the constructor restarts the home scene
 * before every one, and the Engine collection keeps these tests from running in parallel with the
 * others in it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// The context stack's rules, through the home scene as the host starts it and the game's own views.
/// </summary>
[Collection("Engine")]
public class ContextStackTests
{
    readonly ContextManager contexts = Singleton<ContextManager>.Instance;

    public ContextStackTests()
    {
        HomeStartTests.StartHomeScene(1f);
    }

    /// <summary>
    /// Searches only UIRoot's direct children by exact name, and gives null when no such child
    /// exists.
    /// </summary>
    static GameObject View(string name)
    {
        Transform view = GameObject.Find("UIRoot").transform.Find(name);
        return view == null ? null : view.gameObject;
    }

    [Fact]
    public void HomeMenuIsOnTopAfterItsNestedPushes()
    {
        Assert.IsType<HomeSceneMainMenuContext>(contexts.PeekOrNull());
        // Its OnEnter pushed and popped these two, so they were built once.
        Assert.NotNull(View("MonsterLabView"));
        Assert.NotNull(View("DeployView"));
    }

    [Fact]
    public void PushPausesTheViewBelowAndPopResumesIt()
    {
        GameObject models = GameObject.Find("MonstersModels");

        contexts.Push(new SettingContext());
        Assert.IsType<SettingContext>(contexts.PeekOrNull());
        Assert.False(models.activeSelf);

        contexts.Pop();
        Assert.IsType<HomeSceneMainMenuContext>(contexts.PeekOrNull());
        Assert.True(models.activeSelf);
    }

    [Fact]
    public void AViewDestroyedOnExitIsBuiltAnew()
    {
        contexts.Push(new SettingContext());
        GameObject first = View("Setting");
        contexts.Pop();
        // Step lets the frame end so the deferred destroy takes place; the == null check relies on
        // Unity's equality for destroyed objects.
        StandIn.Step();
        Assert.True(first == null);

        contexts.Push(new SettingContext());
        GameObject second = View("Setting");
        Assert.True(second != null);
        // InitOnce ran on the new view: it set the music label.
        Assert.Equal(LTLocalization.GetText("103"), second.transform.Find("box_2/Button_music/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void AHiddenViewIsReused()
    {
        contexts.Push(new QuitGameContext());
        GameObject first = View("QuitGameView");
        contexts.Pop();
        // After the step this view is only hidden, not destroyed, so the next push can bring back
        // the same object.
        StandIn.Step();
        Assert.False(first.activeSelf);

        contexts.Push(new QuitGameContext());
        Assert.Same(first, View("QuitGameView"));
        Assert.True(first.activeSelf);
    }

    [Fact]
    public void ASceneChangeClearsTheStack()
    {
        contexts.Push(new SettingContext());

        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
        // LoadScreen empties the stack at once; the home menu context comes back only after the
        // scene has run.
        Assert.Null(contexts.PeekOrNull());
        Assert.Equal("HomeScene", Singleton<SMSceneManager>.Instance.LastScene);

        StandIn.Run(1f);
        Assert.IsType<HomeSceneMainMenuContext>(contexts.PeekOrNull());
        // The menu is the stack's only entry, so one pop empties it.
        contexts.Pop();
        Assert.Null(contexts.PeekOrNull());
    }
}
