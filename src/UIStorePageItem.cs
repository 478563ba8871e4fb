/*
 * Fills one store row from a Product with the given label, the localized price, the currency code
 * and a sprite. It also wires the buy button to report the product's id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class UIStorePageItem : MonoBehaviour
{
    [SerializeField]
    private Text m_ChipsValueText;
    [SerializeField]
    private Text m_ChipsMoneyText;
    [SerializeField]
    private Text m_CurrencyCodeText;
    [SerializeField]
    private Image m_ChipsShowImage;
    [SerializeField]
    private Button m_BuyButton;
    
    public void SetProduct(string storeName, Product p, System.Action<string> purchaseCallback, Sprite spt)
    {
        m_ChipsValueText.text = storeName;
        m_ChipsMoneyText.text = p.metadata.localizedPrice.ToString();
        m_CurrencyCodeText.text = p.metadata.isoCurrencyCode;
        m_ChipsShowImage.sprite = spt;
        
        m_BuyButton.onClick.AddListener(() =>
        {
            // A null callback or an empty product id makes the click do nothing.
            if (purchaseCallback != null && !string.IsNullOrEmpty(p.definition.id))
            {
                purchaseCallback(p.definition.id);
            }
        });
    }
}
