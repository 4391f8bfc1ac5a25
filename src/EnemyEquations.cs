/*
 * Two inspector-set curves that map an integer to a value.
 */
using UnityEngine;

[System.Serializable]
public struct SimpleEquation
{
    public float constant;
    public float linear;
    public float exponential;

    public float GetY(int x)
    {
        // Example: constant 10, linear 2 and exponential 1.5 at x 8 give 10 + 16^1.5 = 74.
        return constant + Mathf.Pow(linear * x , exponential);
    }
}

[System.Serializable]
public struct DivisorExponentEquation
{
    [SerializeField] private float constant;
    [SerializeField] private float divisor;
    [SerializeField] private float exponent;

    public float GetY(int x)
    {
        // Float division: constant 5, divisor 4 and exponent 2 at x 10 give 5 + 2.5^2 = 11.25.
        return constant + Mathf.Pow(x / divisor, exponent);
    }
}
