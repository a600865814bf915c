/*
 * Stores names in a Hashtable keyed by the name, each entry holding a linked list that contains
 * that name, and caches the node last matched by Contains. Contains checks that cache before the
 * table and refreshes it on a hit. Find depends on this side effect to return the node. Remove
 * resets the cache when it drops the cached name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TraceData
{
    public class NameList
    {
        Hashtable table;
        int count;
        /// <summary>
        /// Node from the last successful lookup; it starts as a detached placeholder.
        /// </summary>
        LinkedListNode<String> mostRecentNode;

        public NameList()
        {
            table = new Hashtable();
            mostRecentNode = new LinkedListNode<string>("");
            count = 0;
        }

        public LinkedListNode<String> Find(String name)
        {
            if (Contains(name))
            {
                // Contains has just stored the matching node, so this returns it.
                return mostRecentNode;
            }
            return null;
        }


        public void Add(String name)
        {
            if (table.Contains(name))
            {
                LinkedList<String> names = (LinkedList<String>)table[name];
                // A name that is already listed is skipped, so duplicate adds leave count
                // unchanged.
                if (!names.Contains(name))
                {
                    names.AddLast(name);
                    count++;
                }
            }
            else
            {
                LinkedList<String> names = new LinkedList<String>();
                names.AddLast(name);
                table[name] = names;
                count++;
            }
        }

        public void Clear()
        {
            table.Clear();
            mostRecentNode = new LinkedListNode<string>("");
            count = 0;
        }

        public bool Contains(String name)
        {
            // Repeated lookups of the same name skip the table.
            if (mostRecentNode.Value == name)
            {
                return true;
            }
            if (table.Contains(name))
            {
                LinkedList<String> names = (LinkedList<String>)table[name];
                LinkedListNode<String> node = names.Find(name);
                if (node != null)
                {
                    mostRecentNode = node;
                    return true;
                }
            }
            return false;
        }

        public bool Remove(String name)
        {
            if (table.Contains(name))
            {
                LinkedList<String> names = (LinkedList<String>)table[name];
                names.Remove(name);
                // Resetting the cache keeps Find from returning the node that was just unlinked.
                if (mostRecentNode.Value == name)
                {
                    mostRecentNode = new LinkedListNode<string>("");
                }
                return true;
            }
            return false;
        }
    }
}
