using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace PropertyCopyGenerators
{
    /// <summary>
    /// Copies the public properties of TSource to the properties of TTarget with the same name and an assignable type,
    /// through a delegate generated once per pair of types.
    /// </summary>
    public static class PropertyCopyGeneratorQueue<TSource, TTarget>
        where TSource : class
        where TTarget : class
    {
        private static readonly Action<TSource, TTarget> copier = CreateCopier();
        private static Func<TTarget> creator;

        public static void Copy(TSource source, TTarget target)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            copier(source, target);
        }

        public static TTarget CopyFrom(TSource source)
        {
            if (creator == null)
            {
                creator = Expression.Lambda<Func<TTarget>>(Expression.New(typeof(TTarget))).Compile();
            }
            TTarget target = creator();
            Copy(source, target);
            return target;
        }

        private static Action<TSource, TTarget> CreateCopier()
        {
            ParameterExpression source = Expression.Parameter(typeof(TSource), "source");
            ParameterExpression target = Expression.Parameter(typeof(TTarget), "target");
            List<Expression> assignments = new List<Expression>();
            foreach (PropertyInfo sourceProperty in typeof(TSource).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!sourceProperty.CanRead || sourceProperty.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                PropertyInfo targetProperty = typeof(TTarget).GetProperty(sourceProperty.Name, BindingFlags.Public | BindingFlags.Instance);
                if ((targetProperty == null) || !targetProperty.CanWrite || (targetProperty.GetSetMethod() == null) || targetProperty.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    continue;
                }
                assignments.Add(Expression.Assign(Expression.Property(target, targetProperty), Expression.Convert(Expression.Property(source, sourceProperty), targetProperty.PropertyType)));
            }
            Expression body = assignments.Any() ? (Expression)Expression.Block(assignments) : Expression.Empty();
            return Expression.Lambda<Action<TSource, TTarget>>(body, source, target).Compile();
        }
    }
}
