/*
 * Shows the base and material items chosen for combining in two panels of the same type, and
 * toggles the combine button. Passing null to a panel's SetBaseItem empties it, which Start and
 * ClearAll use to reset both panels.
 */
using Solleren.Eagle.Network;
using UnityEngine;

public class EnchantCombinedConfirmationRoot : MonoBehaviour
{
    [SerializeField]
    private Composition2BasePanel basePanel;
    [SerializeField]
    private Composition2BasePanel materialPanel;
    [SerializeField]
    private GameObject combinedButton;

    private void Start()
    {
        this.basePanel.SetBaseItem(null);
        this.materialPanel.SetBaseItem(null);
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void SetBaseItem(CompositionItem info)
    {
        this.basePanel.SetBaseItem(info);
    }

    public void SetMaterialItem(CompositionItem info)
    {
        // The material panel reuses SetBaseItem because both panels share one type.
        this.materialPanel.SetBaseItem(info);
    }

    public void ClearAll()
    {
        this.basePanel.SetBaseItem(null);
        this.materialPanel.SetBaseItem(null);
    }

    public void SetCombinedButtonVisible(bool value)
    {
        this.combinedButton.SetActive(value);
    }
}
