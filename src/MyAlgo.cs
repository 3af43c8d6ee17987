/*
 * Two exercises. One prints 1 to 10 from two threads that take turns on the shared number
 * according to its parity. The other checks by brute force whether any three array entries sum to
 * zero.
 */
using UnityEngine;
using System.Text;
using System.Threading;

public class MyAlgo : MonoBehaviour {
    
    Thread t1, t2;
    int number = 1;

    int[] array1 = { -7, -5, 4, 5, 6 };
    int[] array2 = { -7, -3, 4, 6, 10 ,15};

    void printOddEvenUsingThread()
    {
        t1 = new Thread(printOdd);
        t2 = new Thread(printEven);

        t1.Start();
        t2.Start();
    }

    void printOdd()
    {
        // Each thread spins without waiting and acts only when number has its parity, so the other
        // thread's increment passes the turn across.
        while (number <= 10)
        {
            if (number % 2 == 1)
            {
                Debug.Log("Thread 1 --> " + number);
                number++;
            }
        }
    }

    void printEven()
    {
        while (number <= 10)
        {
            if (number % 2 == 0)
            {
                Debug.Log("Thread 2 --> " + number);
                number++;
            }
        }
    }

    bool IsSumThreeZero(int[] arr)
    {
        int n = arr.Length;
        bool isExist = false;
        StringBuilder result = new StringBuilder();

        // Tries every index triple i < j < k, which is O(n^3). With fewer than three elements no
        // loop body runs and the result is false. array2 succeeds with -7, -3 and 10, while array1
        // has no such triple.
        for (int i = 0; i < n - 2; i++)
        {
            for (int j = i+1; j < n-1; j++)
            {
                for (int k = j + 1; k < n; k++)
                {
                    if (arr[i] + arr[j] + arr[k] == 0)
                    {
                        isExist = true;
                        break;
                    }
                }
                // The flag breaks all three loops at the first hit.
                if (isExist)
                    break;
            }
            if (isExist)
                break;
        }        

        if(!isExist)
            result.Append(" not exist ");

        // Logs " not exist " when no triple is found, and an empty line otherwise.
        Debug.Log(result.ToString());
        return isExist;
    }
}
