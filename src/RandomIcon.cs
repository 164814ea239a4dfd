/*
 * Flashes a UISprite through five parameter icons in a shuffled order, changing every 0.1 seconds
 * while playing. Once stopped, it settles on the icon at LastIndex if one is set.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class RandomIcon : MonoBehaviour
{
    private string[] spriteNames = new string[]
    {
        "Icon skill big",
        "Icon power big",
        "Icon controle big",
        "Icon spin big",
        "Icon stability big"
    };

    private UISprite sprite;
    private int[] indexArray;
    private int index;
    private bool isPlaying;
    private IEnumerator updateIcons;

    public int? LastIndex { get; set; }

    private void Start()
    {
        this.sprite = base.GetComponent<UISprite>();
    }

    private void OnDestroy()
    {
        if (this.updateIcons != null)
        {
            base.StopCoroutine(this.updateIcons);
        }
        this.StopAnimation();
    }

    public void StartAnimation()
    {
        this.index = 0;
        // A fresh shuffle on each start, so every run cycles the icons in a new order.
        this.indexArray = this.GetShuffleIntArray(this.spriteNames.Length);
        this.isPlaying = true;
        base.StartCoroutine(this.updateIcons = this.UpdateIcons());
    }

    public void StopAnimation()
    {
        this.isPlaying = false;
    }

    private IEnumerator UpdateIcons()
    {
        while (this.isPlaying)
        {
            // Wraps with modulo and repeats the same shuffled order; with five names, counts 5 and
            // 10 both read position 0.
            int nextIndex = this.indexArray[this.index++ % this.spriteNames.Length];
            this.sprite.spriteName = this.spriteNames[nextIndex];
            yield return new WaitForSeconds(0.1f);
        }
        // StopAnimation only clears the flag, so this step runs after the current wait ends, up to
        // 0.1 seconds later.
        if (this.LastIndex.HasValue)
        {
            this.sprite.spriteName = this.spriteNames[this.LastIndex.Value];
        }
        yield return null;
    }

    private int[] GetShuffleIntArray(int size)
    {
        int[] array = new int[size];
        for (int i = 0; i < size; i++)
        {
            array[i] = i;
        }
        // Swaps each position with a random one from the whole array, so the result always holds
        // every index exactly once, in random order.
        for (int j = 0; j < size; j++)
        {
            int temp = array[j];
            int swapIndex = UnityEngine.Random.Range(0, size);
            array[j] = array[swapIndex];
            array[swapIndex] = temp;
        }
        return array;
    }
}
