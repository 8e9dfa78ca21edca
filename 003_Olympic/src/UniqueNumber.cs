/*
 * Hands out numbers through IngameUtility.FindFreeNumber, passing it the list of numbers already
 * given on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class UniqueNumber
{
    List<int> numbers = new List<int>();
    int m_minNumber;
    int m_rangeNumber;

    public UniqueNumber()
    {
        m_minNumber = 0;
        m_rangeNumber = 0;
    }

    public UniqueNumber(int minNumber, int rangeNumber)
    {
        Settings(minNumber, rangeNumber);
    }

    public void Settings(int minNumber, int rangeNumber)
    {
        m_minNumber = minNumber;
        m_rangeNumber = rangeNumber;
    }

    public void AddLimitNumber(int number)
    {
        numbers.Add(number);
    }

    public int GetNumber()
    {
        // Once the list holds rangeNumber entries, it is reset to just the newest one; for
        // example, range 3 with [4,1,2] becomes [2].
        if(numbers.Count >= m_rangeNumber)
        {
            int lastNumber = numbers[numbers.Count - 1];
            numbers.Clear();
            numbers.Add(lastNumber);
        }

        int number = IngameUtility.FindFreeNumber(numbers.ToArray(), m_minNumber, m_rangeNumber);

        // A negative result comes back as -1 and is not recorded.
        if(number < 0)
        {
            return -1;
        }

        numbers.Add(number);
        return number;
    }

    public void SetNumber(int number)
    {
        numbers.Add(number);
    }

    public void Clear()
    {
        numbers.Clear();
    }
}
