// Stand-in for Realm (the Realm .NET package, namespace Realms): not a database but one in-memory store
// per process, keeping objects by the value of their [PrimaryKey] property, per type. Changes are made
// to the kept objects at once; a transaction only marks where the app writes (there is no rollback).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Realms
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public class RealmObject { }

    public sealed class Transaction : IDisposable
    {
        internal Transaction() { }
        public void Commit() { }
        public void Dispose() { }
    }

    public sealed class Realm : IDisposable
    {
        static readonly Realm instance = new Realm();
        readonly Dictionary<(Type, object), RealmObject> objects = new Dictionary<(Type, object), RealmObject>();

        Realm() { }

        public static Realm GetInstance() => instance;

        /// <summary>Closes this instance; the store stays, as a Realm file does.</summary>
        public void Dispose() { }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            lock (objects) return objects.TryGetValue((typeof(T), primaryKey), out var obj) ? (T)obj : null;
        }

        /// <summary>Keeps the object under its primary key; an existing key throws unless update is true.</summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            var key = Key(obj);
            lock (objects)
            {
                if (!update && objects.ContainsKey(key))
                    throw new InvalidOperationException($"A {key.Item1.Name} with primary key '{key.Item2}' already exists.");
                objects[key] = obj;
            }
            return obj;
        }

        public void Remove(RealmObject obj)
        {
            var key = Key(obj);
            lock (objects) objects.Remove(key);
        }

        public void Write(Action action)
        {
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        public Transaction BeginWrite() => new Transaction();

        static (Type, object) Key(RealmObject obj)
        {
            var type = obj.GetType();
            var property = type.GetProperties().First(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);
            return (type, property.GetValue(obj));
        }
    }
}
