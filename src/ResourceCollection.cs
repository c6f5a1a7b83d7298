/*
 * Keeps signed amounts of resources in a list that has at most one entry per type. AddResource
 * either merges an amount into the existing entry for its type or appends a copy, and the copy
 * constructor, adding a whole collection and subtracting one all go through it. Queries find
 * entries by type and count a type with no entry as zero. So for GetAmountOfType, IsEmpty and
 * GetResources, an entry at zero and a missing entry look the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Amounts of city resources, at most one entry per type. Amounts may go below zero, for
    /// example in a difference of two collections.
    /// </summary>
    [Serializable]
    public class ResourceCollection : IEnumerable<Resource>
    {
        /// <summary>
        /// AddResource keeps this list to one entry per type, so code that writes to the public
        /// list directly has to keep that rule itself.
        /// </summary>
        public List<Resource> resources = new List<Resource>();

        public ResourceCollection()
        {
        }

        /// <summary>
        /// Copies through AddResource, which stores new Resource objects, so later changes to
        /// either collection don't reach the other.
        /// </summary>
        public ResourceCollection(ResourceCollection other)
        {
            AddResourceCollection(other);
        }

        public void AddResource(Resource resource)
        {
            Resource entry = resources.Find(r => r.type == resource.type);
            if (entry == null)
            {
                // A copy is stored instead of the argument, so later merges never change the
                // caller's Resource object.
                resources.Add(new Resource(resource.type, resource.amount));
            }
            else
            {
                entry.amount += resource.amount;
            }
        }

        public void AddResourceCollection(ResourceCollection other)
        {
            foreach (Resource resource in other.resources)
            {
                AddResource(resource);
            }
        }

        public void SubtractCollection(ResourceCollection other)
        {
            foreach (Resource resource in other.resources)
            {
                // Subtracting adds the negated amount, so results can go negative: {Common 2}
                // minus {Common 5} leaves Common at -3.
                AddResource(new Resource(resource.type, -resource.amount));
            }
        }

        public int GetAmountOfType(Resource.Type type)
        {
            Resource entry = resources.Find(r => r.type == type);
            // A type with no entry reads as zero.
            return entry == null ? 0 : entry.amount;
        }

        public bool IsEmpty()
        {
            // Also true for a collection with no entries at all.
            return resources.TrueForAll(r => r.amount == 0);
        }

        public bool ContainsResourceCollection(ResourceCollection other)
        {
            // Only checks the types listed in other, so an empty other is always contained; for
            // example, {Rare 4} contains {Rare 3} but not {Rare 5}.
            return other.resources.TrueForAll(r => GetAmountOfType(r.type) >= r.amount);
        }

        /// <summary>
        /// What this collection lacks to contain the other one, per type.
        /// </summary>
        public ResourceCollection GetMissingResources(ResourceCollection other)
        {
            ResourceCollection missing = new ResourceCollection();
            foreach (Resource resource in other.resources)
            {
                // Example: this has Epic 2 and other asks for Epic 5, so 3 Epic is missing; a type
                // that is already covered gives zero or less and is skipped.
                int missingAmount = resource.amount - GetAmountOfType(resource.type);
                if (missingAmount > 0)
                {
                    missing.AddResource(new Resource(resource.type, missingAmount));
                }
            }
            return missing;
        }

        /// <summary>
        /// Copies of the entries whose amount is not zero.
        /// </summary>
        public List<Resource> GetResources()
        {
            List<Resource> result = new List<Resource>();
            foreach (Resource resource in resources)
            {
                if (resource.amount != 0)
                {
                    result.Add(new Resource(resource.type, resource.amount));
                }
            }
            return result;
        }

        public IEnumerator<Resource> GetEnumerator()
        {
            // Hands out the live entries, zero amounts included, unlike GetResources, which
            // filters and copies.
            return resources.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
