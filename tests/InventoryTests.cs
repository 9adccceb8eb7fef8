/*
 * Drives the inventory scene through tap commands and checks which panels, items and buttons show,
 * what each purchase takes from the balance stored under "Coinss", and which choices land in
 * PlayerPrefs. The constructor seeds 1000 coins before loading the scene, so each test starts rich
 * enough for several 100-coin purchases unless it reloads with less. Results are read back through
 * the base class helpers only after Play has run every command in order.
 */
using Platformer;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    public InventoryTests()
    {
        // The balance is set before Load so the scene starts with it; the low-coin test repeats
        // the same order with 299.
        PlayerPrefs.SetInt("Coinss", 1000);
        Load("InventoryScene");
    }

    [Fact]
    public void Inventory_options_open_one_panel_and_turn_the_hero()
    {
        CharacterMotor hero = Obj("Player").GetComponent<CharacterMotor>();
        // Each tuple pairs an option index with the panel it should open and the hero's expected
        // Angle, and BackToOptions is checked each round so the next round starts from the options
        // view.
        foreach ((int option, string panel, float angle) in new[] { (0, "CostumesPanel", -70f), (1, "SwordsPanel", -90f), (2, "ShieldsPanel", 0f) })
        {
            Play("tap InventoryHandler.SelectOption " + option);
            // Opening a panel hides both option buttons; Shown gives false for a missing object as
            // well as an inactive one.
            Assert.Equal(new[] { true, false, false }, Shown(panel, "CostumesButton", "ShieldsButton"));
            Assert.Equal(angle, hero.Angle);
            Play("tap InventoryHandler.BackToOptions");
            Assert.Equal(new[] { false, true, true }, Shown(panel, "CostumesButton", "ShieldsButton"));
        }
    }

    [Fact]
    public void Browsing_shows_each_item_with_play_or_its_price()
    {
        // The costume stage is reached through BackToCostumeSelection and its items are tapped as
        // "Vehilce", while the shown objects use the kind name.
        foreach ((string stage, string item, string kind) in new[] { ("BackToCostume", "Vehilce", "Costume"), ("GoToSword", "Sword", "Sword"), ("GoToShield", "Shield", "Shield") })
        {
            // Two next taps move from item 1 to item 3, which is unowned and priced 300, so Buy
            // shows in place of Play.
            Play("tap VehicleSelction." + stage + "Selection", "tap VehicleSelction.ShowNext" + item, "tap VehicleSelction.ShowNext" + item);
            Assert.Equal(new[] { false, true, false, true }, Shown(kind + "2", kind + "3", "PlayButton", "BuyButton"));
            Assert.Equal("300", Label("Price"));
            if (kind != "Costume")
            {
                // Only swords and shields have separate image objects to check.
                Assert.Equal(new[] { false, true }, Shown(kind + "Image2", kind + "Image3"));
            }
            // Two previous taps return to item 1, which shows Play.
            Play("tap VehicleSelction.ShowPrevious" + item, "tap VehicleSelction.ShowPrevious" + item);
            Assert.Equal(new[] { true, false, true, false }, Shown(kind + "1", kind + "2", "PlayButton", "BuyButton"));
        }
    }

    [Fact]
    public void Browsing_stops_at_the_first_and_last_item()
    {
        // Previous on the first item stays put, and three nexts from item 1 still end on item 3,
        // so the last tap goes past the end.
        Play("tap VehicleSelction.ShowPreviousVehilce");
        Assert.True(Shown("Costume1"));
        Play("tap VehicleSelction.ShowNextVehilce", "tap VehicleSelction.ShowNextVehilce", "tap VehicleSelction.ShowNextVehilce");
        Assert.Equal(new[] { false, true }, Shown("Costume2", "Costume3"));
    }

    [Fact]
    public void Buying_an_item_marks_it_owned_and_takes_its_price()
    {
        // Running expected balance: each purchase here costs 100, so 1000 becomes 900, 800 and
        // then 700.
        int coins = 1000;
        foreach ((string item, string key) in new[] { ("Vehilce", "VehicleBuy"), ("Sword", "SwordBuy"), ("Shield", "ShieldBuy") })
        {
            // One next tap reaches the item bought; the purchase method for costumes is spelled
            // "Vehicle" while browsing uses "Vehilce".
            Play("tap VehicleSelction.ShowNext" + item, "tap VehicleSelction.Purchase" + (item == "Vehilce" ? "Vehicle" : item));
            // key + 1 concatenates to a key such as VehicleBuy1, the suffix matching one next tap;
            // the low-coin test reads suffix 2 after two.
            Assert.Equal(1, Pref(key + 1));
            // coins -= 100 updates the running total and yields the expected value in one step.
            Assert.Equal(coins -= 100, Coins);
            Assert.Equal(coins.ToString(), Label("Coins"));
            Assert.Equal(new[] { true, false }, Shown("PlayButton", "BuyButton"));
        }
    }

    [Fact]
    public void Buying_without_enough_coins_shows_a_message_for_a_moment()
    {
        PlayerPrefs.SetInt("Coinss", 299);
        Load("InventoryScene");
        Play("tap VehicleSelction.ShowNextVehilce", "tap VehicleSelction.ShowNextVehilce", "tap VehicleSelction.PurchaseVehicle");
        // 299 is one short of the 300 price, so neither the balance nor the owned flag changes.
        Assert.Equal((299, 0), (Coins, Pref("VehicleBuy2")));
        Assert.True(Shown("NotEnoughCoins"));
        // Still shown at 1.4 seconds and gone by 1.6, which brackets the message's hide time.
        Play("wait 1.4");
        Assert.True(Shown("NotEnoughCoins"));
        Play("wait 0.2");
        Assert.False(Shown("NotEnoughCoins"));
    }

    [Fact]
    public void Stages_store_each_choice_going_forward_and_play_loads_the_game()
    {
        Play("tap VehicleSelction.ShowNextVehilce", "tap VehicleSelction.GoToSwordSelection");
        Assert.Equal(new[] { false, true, false }, Shown("CostumeStage", "SwordStage", "ShieldStage"));
        Play("tap VehicleSelction.ShowNextSword", "tap VehicleSelction.GoToShieldSelection");
        Assert.Equal(new[] { false, false, true }, Shown("CostumeStage", "SwordStage", "ShieldStage"));
        Play("tap VehicleSelction.ShowPreviousSword", "tap VehicleSelction.BackToSwordSelection");
        Assert.True(Shown("SwordStage"));
        Play("tap VehicleSelction.ShowPreviousVehilce", "tap VehicleSelction.BackToCostumeSelection");
        Assert.True(Shown("CostumeStage"));
        // Going forward stored both choices as 1; the previous taps and back moves since then left
        // them unchanged, so going back stores nothing.
        Assert.Equal((1, 1), (Pref("SelectedPlayer"), Pref("SelectedSword")));
        // PlayGame stores the shield, prints one ad and loads gameplay, found through its
        // controller.
        Play("tap VehicleSelction.ShowNextShield", "tap VehicleSelction.PlayGame");
        Assert.Equal(1, Pref("SelectedShield"));
        Assert.Equal(1, Printed("Ad shown"));
        Assert.NotNull(Find<gameplaycontroller>());
        Load("InventoryScene");
        Play("tap VehicleSelction.ShowMainMenu");
        Assert.NotNull(Find<MainMenuHandler>());
    }
}
