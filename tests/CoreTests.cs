using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void UIManagerOpensOnePanelOfATypeAndPopsOnlyTheTop()
    {
        Game.LaunchAtMenu();
        Assert.NotNull(UIManager.Instance.CreateUI(UIType.UI_SHOP));
        Assert.Null(UIManager.Instance.CreateUI(UIType.UI_SHOP));
        UIManager.Instance.CreateUI(UIType.UI_RANK);
        UIManager.Instance.PopUi();
        Assert.Equal(UIType.UI_SHOP, Game.Top);
        UIManager.Instance.PopAll();
        Assert.Null(UIManager.Instance.PeekUi());
        Game.Run("wait 0.1");
        Assert.False(Game.Shown("Canvas/ShopPanel(Clone)"));
    }
}
