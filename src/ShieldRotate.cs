/*
 * Spins its object about the z axis at a fixed rate chosen once in Start from typeRotate.
 * Transform.Rotate takes degrees, so at 60 fps -86 turns about 1.4 degrees per frame. A change to
 * typeRotate after Start has no effect.
 */
using UnityEngine;

public class ShieldRotate : MonoBehaviour
{
    public TypeRotate typeRotate;

    Transform trans_Cache;
    int speed;

    #region Unity

    void Start()
    {
        trans_Cache = transform;

        if (typeRotate == TypeRotate.Player)
        {
            speed = -86;
        }
        else if (typeRotate == TypeRotate.BulletPlayer)
        {
            speed = -888;
        }
        else
        {
            // Any other TypeRotate value spins much faster, in the opposite direction to the two
            // negative rates.
            speed = 8686;
        }
    }

    void Update()
    {
        trans_Cache.Rotate(0, 0, speed * Time.deltaTime);
    }

    #endregion
}
