using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Wraps a list of clubs. Add and Insert keep no order, so call Sort after changing the set if club
/// order matters.
/// </summary>
public class ClubSet : IList<GolfClub> {

    List<GolfClub> clubSet = new List<GolfClub>();

    #region IEnumerable

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    #endregion

    #region IList

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// index is not a valid index in the <see cref="T:System.Collections.Generic.IList{T}"/>.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// The property is set and the <see cref="T:System.Collections.Generic.IList{T}"/> is read-only.
    /// </exception>
    /// <returns>The element at the specified index.</returns>
    public GolfClub this[int index] {
        get { return clubSet[index]; }
        set { clubSet[index] = value; }
    }

    /// <summary>
    /// Reads Count on every step and indexes the list directly, so changing the set while iterating
    /// does not throw. Clubs added during a loop are visited, and a removal skips the next club.
    /// </summary>
    public IEnumerator<GolfClub> GetEnumerator() {
        int index = 0;
        while (index < clubSet.Count) {
            yield return clubSet[index];
            index++;
        }
    }

    /// <summary>
    /// Builds a set from every GolfClubParam asset under "GolfClubParams". If none are found, the
    /// set is empty.
    /// </summary>
    public static ClubSet SetupClubSet(int powerParam) {
        List<GolfClubParam> golfClubParams = Resources.LoadAll("GolfClubParams", typeof(GolfClubParam))
            .Cast<GolfClubParam>()
            .ToList();
        var shotDistanceInfoManager = ShotDistanceInfoManager.Instance;
        // Shot-distance info is attached to each param before any GolfClub is built from it.
        golfClubParams.ForEach(golfClubParam => {
                golfClubParam.shotDistanceClubInfo = shotDistanceInfoManager.GetInfoByClub(golfClubParam.GetClubEnum());
            });

        var returnClubSet = new ClubSet();
        golfClubParams.ForEach(p => returnClubSet.Add(new GolfClub(p, powerParam)));
        // Add does not keep the order, so the set is ordered by Club value only here.
        returnClubSet.Sort();
        return returnClubSet;
    }

    #endregion

    #region ICollection

    public bool IsReadOnly { get { return false; } }

    public int Count { get { return clubSet.Count; } }

    public int IndexOf(GolfClub c) {
        return clubSet.IndexOf(c);
    }

    public bool Contains(GolfClub c) {
        return clubSet.Contains(c);
    }

    /// <summary>
    /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection{T}"/>.
    /// </summary>
    /// <param name="c">The object to add to the <see cref="T:System.Collections.Generic.ICollection{T}"/>.</param>
    /// <exception cref="System.NotSupportedException">
    /// The <see cref="T:System.Collections.Generic.ICollection{T}"/> is read-only.
    /// </exception>
    public void Add(GolfClub c) {
        clubSet.Add(c);
    }

    /// <summary>
    /// Inserts an item to the <see cref="T:System.Collections.Generic.IList{T}"/> at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which item should be inserted.</param>
    /// <param name="c">The object to insert into the <see cref="T:System.Collections.Generic.IList{T}"/>.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// index is not a valid index in the <see cref="T:System.Collections.Generic.IList{T}"/>.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// The <see cref="T:System.Collections.Generic.IList{T}"/> is read-only.
    /// </exception>
    public void Insert(int index, GolfClub c) {
        clubSet.Insert(index, c);
    }

    /// <summary>
    /// Copies to.
    /// </summary>
    /// <param name="clubs">Clubs.</param>
    /// <param name="index">Index.</param>
    /// <exception cref="System.ArgumentNullException">
    /// array is null.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// arrayIndex is less than 0.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// array is multidimensional.
    /// -or-
    /// arrayIndex is equal to or greater than the length of array.-or- The number of
    /// elements in the source <see cref="T:System.Collections.Generic.ICollection{T}"/> is
    /// greater than the available space from arrayIndex to the end of the destination array.
    /// -or-Type T cannot be cast automatically to the type of the destination array.
    /// </exception>
    public void CopyTo(GolfClub[] clubs, int index) {
        clubSet.CopyTo(clubs, index);
    }

    #endregion

    #region Original Func

    /// <summary>
    /// 削除に成功したらtrueを返し、対象となる要素が見つからなかったらfalseを返します。
    /// </summary>
    public bool Remove(GolfClub c) {
        return clubSet.Remove(c);
    }

    public void RemoveAt(int index) {
        clubSet.RemoveAt(index);
    }

    public void Clear() {
        clubSet.Clear();
    }

    public void Sort()
    {
        // List.Sort is not stable, so clubs with equal Club values may end up in any order.
        clubSet.Sort(
            (x, y) => x.Club < y.Club ?
                -1 :
                (x.Club > y.Club ? 1 : 0)
        );
    }

    public List<GolfClub> GetList(bool excludePutter, bool excludeWood)
    {
        // Returns a new list, so changing it leaves the set alone. With both flags false it holds
        // every club.
        return clubSet.FindAll(
            x =>
                !((x.IsPutter() && excludePutter) ||
                  (x.IsWood() && excludeWood))
        );
    }

    public GolfClub Get(GolfClubEnum club)
    {
        // First throws InvalidOperationException when no club matches. If several match, the
        // earliest one in list order is returned.
        return clubSet.Where(c => c.Club == club).First();
    }

    #endregion

}
