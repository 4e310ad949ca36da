/*
 * Carries the settings for the common tip dialog: a localization key and three flags. The most
 * recently built instance is exposed through the static Instance, which CommonTipView reads.
 */
using ZendaRa;

public class CommonTipContext : BaseContext
{
    public static CommonTipContext Instance;
    public string textKey;
    public bool isWatchAds;
    public bool isEndlessAccounts;// 是否是无尽的金币结算界面
    public bool isBuyDiamond;// 是否购买钻石

    public CommonTipContext(string textKey, bool isWatchAds = false, bool isEndlessAccounts = false, bool isBuyDiamond = false)
        : base(new UIType("View/Common/CommonTipView"))
    {
        // Each construction overwrites Instance, so the view always sees the newest context.
        Instance = this;
        this.textKey = textKey;
        this.isWatchAds = isWatchAds;
        this.isBuyDiamond = isBuyDiamond;
        this.isEndlessAccounts = isEndlessAccounts;
    }
}
