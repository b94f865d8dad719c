/*
 * Fills the serialized label with the localized coming-soon text whenever Init is called.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using Rambo.Gui;

public class ComingSoonItem : MonoBehaviour
{
  [SerializeField]
  private Text _soonLabel;

  public void Init()
  {
    _soonLabel.text = Locale.TryGet("coming_soon_label");
  }


}
