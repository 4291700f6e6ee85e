/*
 * Gives each concrete action type an integer id and each id a serializer, so that any IAction can
 * be written as its id followed by a type-specific payload and read back by dispatching on that
 * id. All RegisterAction calls must happen before Serialize or Deserialize, and the writing and
 * reading sides need identical id-to-type registrations or a stream cannot be read back. Typed
 * serializers are wrapped in InternalSerializer to fit the shared ISerializer<IAction> shape.
 * Actions with no data use InternalEmptySerializer, which writes nothing and rebuilds the action
 * with its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.Helpers
{
    public class ActionSerializer : ISerializer<IAction>
    {
        /// <summary>
        /// Read side: looks up the serializer for the id found at the start of the stream.
        /// </summary>
        private readonly Dictionary<ObscuredInt, ISerializer<IAction>> serializers;
        /// <summary>
        /// Write side: keyed by the exact runtime type, because Serialize looks up value.GetType(),
        /// so a subclass of a registered type has no id unless it is registered itself.
        /// </summary>
        private readonly Dictionary<Type, ObscuredInt> actionIds;

        public ActionSerializer()
        {
            serializers = new Dictionary<ObscuredInt, ISerializer<IAction>>();
            actionIds = new Dictionary<Type, ObscuredInt>();
        }

        public void RegisterAction<T>(ObscuredInt actionId, ISerializer<T> serializer) where T : IAction
        {
            // Both duplicate checks run before either Add, so a rejected registration leaves both
            // dictionaries unchanged.
            if (actionIds.ContainsKey(typeof(T)))
            {
                throw new Exception($"[ActionSerializer] The type '{typeof(T)}' is already registered");
            }
            if (serializers.ContainsKey(actionId))
            {
                throw new Exception($"[ActionSerializer] The action id '{actionId}' is already used!");
            }
            actionIds.Add(typeof(T), actionId);
            serializers.Add(actionId, new InternalSerializer<T>(serializer));
        }

        /// <summary>
        /// Shorthand for actions that carry no payload: only the id is written, and reading returns
        /// new T().
        /// </summary>
        public void RegisterAction<T>(ObscuredInt actionId) where T : IAction, new()
        {
            RegisterAction(actionId, new InternalEmptySerializer<T>());
        }

        public void Serialize(BinaryWriter writer, IAction value)
        {
            if (actionIds.TryGetValue(value.GetType(), out ObscuredInt actionId))
            {
                if (serializers.TryGetValue(actionId, out ISerializer<IAction> serializer))
                {
                    // The id goes first so that Deserialize can read it as an Int32 and choose the
                    // serializer before any payload bytes are read.
                    writer.Write(actionId);
                    serializer.Serialize(writer, value);
                } else
                {
                    throw new Exception($"[ActionSerializer] No serializer found for action id '{actionId}'!");
                }
            } else
            {
                throw new Exception($"[ActionSerializer] No registered action id found for action '{value.GetType()}'!");
            }
        }

        public IAction Deserialize(BinaryReader reader)
        {
            // The 4 id bytes are consumed even when the id is unknown and the method throws below.
            var actionId = (ObscuredInt)reader.ReadInt32();
            if (serializers.TryGetValue(actionId, out ISerializer<IAction> serializer))
            {
                var action = serializer.Deserialize(reader);
                return action;
            }
            throw new Exception("Deserializing of action '" + actionId + "' failed!");
        }

        private class InternalSerializer<T> : ISerializer<IAction> where T : IAction
        {
            private readonly ISerializer<T> serializer;

            public InternalSerializer(ISerializer<T> serializer)
            {
                this.serializer = serializer;
            }

            public void Serialize(BinaryWriter writer, IAction value)
            {
                // The cast matches because Serialize picked this wrapper by the value's own
                // registered type.
                var typedValue = (T)value;
                serializer.Serialize(writer, typedValue);
            }

            public IAction Deserialize(BinaryReader reader)
            {
                return serializer.Deserialize(reader);
            }
        }

        private class InternalEmptySerializer<T> : ISerializer<T> where T : IAction, new()
        {
            public void Serialize(BinaryWriter writer, T value)
            {
            }

            public T Deserialize(BinaryReader reader)
            {
                // Nothing was written for this type, so nothing is read; the fields keep their
                // constructor defaults.
                return new T();
            }
        }
    }
}
