using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : Session
{
    [Fact]
    public void First_run_grants_the_starting_items_and_coins()
    {
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal("100", Text("Coins"));
        Assert.Equal(100, ItemsController.GetCards(0));
    }
}
