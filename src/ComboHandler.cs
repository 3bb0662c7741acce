using UnityEngine;

/// <summary>
/// The combo display that ComboManager.comboHandler refers to; the combo values themselves live in
/// ComboManager.
/// </summary>
public class ComboHandler : MonoBehaviour
{
}
