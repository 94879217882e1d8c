using UnityEngine;

/// <summary>
/// The player's ball, with only what the boards use: its radius and whether it rides a moving board.
/// </summary>
public class PlayerBall : MonoBehaviour
{
    public float radius = 0.5f;

    private bool beOnTranslate = false;

    public void SetBeOnTranslate(bool isOnTranslate)
    {
        beOnTranslate = isOnTranslate;
    }
}
