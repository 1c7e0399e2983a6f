/*
 * Drives the weapon shop (scene 3) through the shared GameTest helpers: each test seeds
 * PlayerPrefs, loads the shop, clicks buttons by name and checks the item shown, the status and
 * button labels, the saved cash and ownership, and the scene loaded next. The seeding has to come
 * before the "load 3" command, because the shop reads these keys when it starts.
 */
using UnityEngine;
using Xunit;

public class GunShopTests : GameTest
{
    [Fact]
    public void ShopShowsTheSavedItemBrowsesAndComesBackFromTheStoreToTheViewedItem()
    {
        // Item 1 is saved as current and marked owned, so the shop opens on it showing Unlocked
        // and Select rather than Buy.
        PlayerPrefs.SetInt("CurrentItem", 1);
        PlayerPrefs.SetInt("AvailabilityOfItem1", 1);
        PlayerPrefs.SetInt("CurrentCash", 12345);
        Do("wait 1", "load 3");
        Assert.True(Shown("Heavy Pistol"));
        Assert.False(Shown("Pistol"));
        Assert.Equal("12345", TextOf("Coins"));
        Assert.Equal("Unlocked", TextOf("Status"));
        Assert.Equal("Select", TextOf("SelectButton"));
        Assert.True(Shown("LeftButton") && Shown("RightButton"));

        // One step left reaches the first item, where the left arrow is expected to hide.
        Do("click _LeftButtonPressed");
        Assert.True(Shown("Pistol"));
        Assert.False(Shown("LeftButton"));

        // Four steps right from item 0 reach an unowned item with no right arrow, so the status
        // turns to Locked and the button to Buy.
        Do("click _RightButtonPressed", "click _RightButtonPressed", "click _RightButtonPressed", "click _RightButtonPressed");
        Assert.True(Shown("Heavy Machine Gun"));
        Assert.Equal("Locked", TextOf("Status"));
        Assert.Equal("Buy", TextOf("SelectButton"));
        Assert.False(Shown("RightButton"));

        // The store is scene 6, and the short wait lets the scene change land. Coming back must
        // show the item viewed last (Machine Gun), not the saved item 1.
        Do("click _LeftButtonPressed", "click _StoreButton", "wait 0.04");
        Assert.Equal(6, Scene);
        Do("load 3");
        Assert.True(Shown("Machine Gun"));
        Assert.Equal("Locked", TextOf("Status"));
    }

    [Fact]
    public void BuyingTakesThePriceAndWithoutEnoughCoinsSorryLeadsToTheStore()
    {
        // With no cash seeded, Select on item 1 asks for confirmation first, and cancelling must
        // return to the main panel.
        Do("wait 1", "load 3", "click _RightButtonPressed", "click _SelectButton");
        Assert.Equal("Confirm", TextOf("Heading"));
        Do("click Notification_False_Button");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("NotificationPanel"));

        // Confirming must leave 17000 in both the saved cash and the Coins label, mark item 1
        // owned, and turn the button to Select.
        Do("click _SelectButton", "click Notification_True_Button");
        Assert.Equal(17000, PlayerPrefs.GetInt("CurrentCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("AvailabilityOfItem1"));
        Assert.Equal("17000", TextOf("Coins"));
        Assert.Equal("Select", TextOf("SelectButton"));

        // Two more steps right reach an item that the remaining 17000 can't pay for. The dialog
        // then reads Sorry with Store and Cancel, and cancelling leaves the cash untouched.
        Do("click _RightButtonPressed", "click _RightButtonPressed", "click _SelectButton");
        Assert.Equal("Sorry", TextOf("Heading"));
        Assert.Equal("Store", TextOf("TrueButton"));
        Assert.Equal("Cancel", TextOf("FalseButton"));
        Do("click Notification_False_Button");
        Assert.True(Shown("MainPanel"));
        Assert.Equal(17000, PlayerPrefs.GetInt("CurrentCash"));

        Do("click _SelectButton", "click Notification_True_Button", "wait 0.04");
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void SelectingAnOwnedWeaponSavesItAndLoadsTheLevelWhileBackLoadsLevelChoice()
    {
        // Once item 2 is owned, Select saves it as CurrentItem and loads the level (scene 4). Back
        // from the shop goes to level choice (scene 2).
        PlayerPrefs.SetInt("AvailabilityOfItem2", 1);
        Do("wait 1", "load 3", "click _RightButtonPressed", "click _RightButtonPressed", "click _SelectButton", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentItem"));
        Assert.Equal(4, Scene);

        Do("load 3", "click Back_Button", "wait 0.04");
        Assert.Equal(2, Scene);
    }
}
