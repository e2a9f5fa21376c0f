/*
 * Holds a sequence of items without allocating a list until a second item arrives. The state field
 * says whether the set is empty, holds one item in single, or holds every item in a List. Each
 * operation switches on that state. Appending a second item moves both items into a new list.
 * Enumerating zero or one item uses a small enumerator that yields single up to count times.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal struct ItemSet<T> : IEnumerable<T>, IEnumerable
{
   private enum State
   {
      Empty,
      Single,
      Multiple
   }

   private State state;
   private T single;
   private List<T> items;

   public ItemSet(T item)
   {
      state = State.Single;
      single = item;
      items = null;
   }

   /// <summary>
   /// This changes the instance it is called on and returns a copy of it. Once the set is Multiple,
   /// copies share one list, so an append through one copy shows in the others.
   /// </summary>
   public ItemSet<T> Append(T item)
   {
      switch (state)
      {
         case State.Empty:
            state = State.Single;
            single = item;
            break;
         case State.Single:
            items = new List<T> { single, item };
            state = State.Multiple;
            break;
         case State.Multiple:
            items.Add(item);
            break;
      }
      return this;
   }

   /// <summary>
   /// A Single set with index 0 becomes Empty. A Multiple set removes from its list and stays
   /// Multiple even at one or zero items; Count then reads the list.
   /// </summary>
   public ItemSet<T> RemoveAt(int index)
   {
      switch (state)
      {
         case State.Empty:
            throw new ArgumentOutOfRangeException();
         case State.Single:
            if (index != 0)
            {
               throw new ArgumentOutOfRangeException();
            }
            state = State.Empty;
            break;
         case State.Multiple:
            items.RemoveAt(index);
            break;
      }
      return this;
   }

   /// <summary>
   /// The set is taken by ref so the caller's own variable changes. A Multiple set keeps its now
   /// empty list and stays Multiple.
   /// </summary>
   public static void Clear(ref ItemSet<T> set)
   {
      switch (set.state)
      {
         case State.Empty:
         case State.Single:
            set.state = State.Empty;
            break;
         case State.Multiple:
            set.items.Clear();
            break;
      }
   }

   public int Count()
   {
      switch (state)
      {
         case State.Empty:
            return 0;
         case State.Single:
            return 1;
         case State.Multiple:
            return items.Count;
      }
      throw new InvalidOperationException();
   }

   public IEnumerator<T> GetEnumerator()
   {
      switch (state)
      {
         case State.Empty:
            return new ItemsEnumerator(default(T), 0);
         case State.Single:
            return new ItemsEnumerator(single, 1);
         case State.Multiple:
            return items.GetEnumerator();
      }
      throw new InvalidOperationException();
   }

   public void ForEach(Action<T> action)
   {
      switch (state)
      {
         case State.Single:
            action(single);
            break;
         case State.Multiple:
            foreach (T item in items)
            {
               action(item);
            }
            break;
      }
   }

   IEnumerator IEnumerable.GetEnumerator()
   {
      return GetEnumerator();
   }

   private struct ItemsEnumerator : IEnumerator<T>, IEnumerator, IDisposable
   {
      private T current;
      private int index;
      private int count;

      /// <summary>
      /// Current is yielded count times, so a count of 0 yields nothing and a count of 1 yields the
      /// item once.
      /// </summary>
      internal ItemsEnumerator(T item, int count = 1)
      {
         current = item;
         index = -1;
         this.count = count;
      }

      public object Current
      {
         get
         {
            return current;
         }
      }

      T IEnumerator<T>.Current
      {
         get
         {
            return current;
         }
      }

      public void Dispose()
      {
      }

      public bool MoveNext()
      {
         index = index + 1;
         return index < count;
      }

      public void Reset()
      {
         index = -1;
      }
   }
}
