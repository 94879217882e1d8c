/*
 * A lazily created singleton with no members beyond its instance, built on first access.
 */
using UnityEngine;

public class BuffManager
{

    public static BuffManager instance;


    public static BuffManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuffManager();
            }
            return instance;
        }
    }




}
