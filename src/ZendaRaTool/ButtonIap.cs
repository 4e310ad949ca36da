using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

namespace ZendaRaTool
{
    /// <summary>
    /// Pay button of one shop product: shows the product's price and starts its purchase on click.
    /// The coins are granted by IapResultManager once the store answers.
    /// </summary>
    public class ButtonIap : MonoBehaviour
    {
        private IapProduct product;

        public void Init(IapProduct product)
        {
            this.product = product;
            GetComponentInChildren<Text>().text = product.PriceTag;
            GetComponent<Button>().onClick.AddListener(Buy);
        }

        private void Buy()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            XJIAPManager.Instance.BuyProduct(product.Id);
        }
    }
}
