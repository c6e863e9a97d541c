/*
 * A server data object that pairs an event with an optional argument list, serialised through
 * EventTemplateConverter. Equals compares the event and the arguments in order, and all instances
 * share one hash code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.obrovan.dweb.io;
using com.obrovan.dweb.Serializer.EventManagement;
using Newtonsoft.Json;

namespace com.obrovan.dweb.eventmgt
{
    [JsonConverter(typeof(EventTemplateConverter))]
    public class EventTemplate : AbstractServerDataObject
    {
        /// <summary>
        /// Both the parameterless and the one-argument constructors chain to the full constructor
        /// and leave the missing parts null.
        /// </summary>
        public EventTemplate() : this(null)
        {
        }

        public EventTemplate(AbstractServerDataEvent evnt) : this(evnt, null)
        {
        }

        public EventTemplate(AbstractServerDataEvent evnt, List<Object> data)
        {
            Event = evnt;
            Args = data;
        }

        public AbstractServerDataEvent Event { get; set; }
        public List<Object> Args { get; set; }

        /// <summary>
        /// Two templates are equal when their events are both null or equal, and their argument
        /// lists are both null or hold equal elements in the same order. A null list never equals
        /// an empty one.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is EventTemplate)
            {
                var et = (EventTemplate) obj;

                if (Event != null)
                {
                    if (et.Event != null)
                    {
                        if (Event.Equals(et.Event))
                        {
                            if (Args != null)
                            {
                                if (et.Args != null)
                                {
                                    return Args.SequenceEqual(et.Args);
                                }
                            }
                            else
                            {
                                if (et.Args == null)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (et.Event == null)
                    {
                        return Args == null ? et.Args == null : et.Args != null && Args.SequenceEqual(et.Args);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A constant keeps hashing consistent with Equals, which reads the mutable Event and Args
        /// properties. As a result all templates fall into one hash bucket.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return 1;
        }
    }

}
