/*
 * Shop slot that shows an item's price and image and sells it when the button is clicked. Start
 * and 刷新 both push Item into the price text, the sibling 背包单位 and the image, so the slot's display
 * and state always match Item. A purchase deducts coins on PlayerMovement. It then branches on the
 * item's type code; for weapons it swaps the item with the first party member's weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class 商品 : MonoBehaviour
{
    [Header("购买的商品")] 
    public item Item;
    public Button 购买;
    private GameObject player;
    public 类型 MyClass;
    [Header("UI")]
    public Text PriceText;
    public Image image;
    public int 价格=100;
    public enum 类型
    {
        武器,占位道具,技能
    }

    public void 刷新(item i)
    {
        Item=i;
        PriceText.text=价格.ToString();
        GetComponent<背包单位>().i=Item;
        image.sprite=Item.物品图片;
    }
    // Start is called before the first frame update
    void Start()
    {
        player=GameObject.FindGameObjectWithTag("Player");
        PriceText.text=价格.ToString();
        GetComponent<背包单位>().i=Item;
        image.sprite=Item.物品图片;
        购买.onClick.AddListener(() =>
        {
            PlayerMovement m=player.GetComponent<PlayerMovement>();
            // Purchase is skipped when coins are short, e.g. 80 coins against a price of 100; with
            // 250 coins the balance becomes 150.
            if (m.coin<价格)
            {
                return;
            }
            m.coin-=价格;
            m.CoinUI.text=m.coin.ToString();
            m.CoinUI.gameObject.SetActive(true);
            // Type codes 0 and 5 only set MyClass after payment; every other code is treated as a
            // weapon.
            switch (Item.物品类型)
            {
                case 0:
                    MyClass=类型.占位道具;
                    break;
                case 5:
                    MyClass=类型.技能;

                    break;
                // The old weapon is saved before the overwrite, then shown in this slot through
                // 刷新, so the slot now offers the swapped-out weapon at the same 价格.
                default:
                    MyClass= 类型.武器;
                    item W=GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon=Item;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().sprite.sprite=Item.物品图片;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<Animator>().SetFloat("Type",Item.物品类型);
                    Item=W;
                    刷新(W);
                    break;
            }
        });
    }
}
