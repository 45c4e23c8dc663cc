// Component on an NGUI toggle or step button that carries the ToggleData its click handlers read.
using UnityEngine;

namespace GarsaVik.Asset
{
    public class UIToggleItem : MonoBehaviour
    {
        public ToggleData _ThisData = new ToggleData();
    }
}
