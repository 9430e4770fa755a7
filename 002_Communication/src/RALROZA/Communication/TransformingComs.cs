/*
 * Declares transformation hooks that receive an object plus either its parent or a reflected
 * property.
 */
using System.Reflection;

namespace RALROZA.Communication
{
    interface IComTransformClass
    {
        public void TransformStep(object target, object parent);
    }
    interface IComTransformProperty
    {
        public void TransformStep(object target, PropertyInfo targetProperty);        
    }
}
