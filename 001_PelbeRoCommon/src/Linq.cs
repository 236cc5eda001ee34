using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PelbeRo.Common
{
    public static class Linq
    {
        /// <summary>
        /// Builds "selector == v1 || selector == v2 || ..." over the values, for a query provider
        /// that cannot translate Contains. The values are read when the expression is built; with
        /// no values the filter matches nothing.
        /// </summary>
        public static Expression<Func<TElement, bool>> BuildContainsExpression<TElement, TValue>(Expression<Func<TElement, TValue>> valueSelector, IEnumerable<TValue> values)
        {
            ParameterExpression p = valueSelector.Parameters.Single();
            Expression body = values
                .Select(value => (Expression)Expression.Equal(valueSelector.Body, Expression.Constant(value, typeof(TValue))))
                .DefaultIfEmpty(Expression.Constant(false))
                .Aggregate((accumulate, equal) => Expression.OrElse(accumulate, equal));
            return Expression.Lambda<Func<TElement, bool>>(body, p);
        }
    }
}
