// Stand-in for EasyTween, a third-party tween component: it only keeps whether the object is
// opened or closed. Nothing is animated.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    bool opened;

    public void OpenCloseObjectAnimation()
    {
        opened = !opened;
    }

    public bool IsObjectOpened()
    {
        return opened;
    }
}
