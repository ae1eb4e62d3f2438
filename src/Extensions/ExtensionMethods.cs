/*
 * Builds LINQ expression trees at runtime so a query can be sorted or filtered by a property given
 * as a string, as the grid request supplies it. Both methods find the property on T by reflection
 * and build a lambda p => p.Property. The query provider translates these lambdas, so the work
 * stays in the database query.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Reflection;

namespace FlexGridDemo.Extensions
{
    public static class ExtensionMethods
    {
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string propertyName, bool asc)
        {
            Type type = typeof(T);
            string method = asc ? "OrderBy" : "OrderByDescending";
           
            // GetProperty matches names case-sensitively and returns null for an unknown name,
            // which then makes MakeMemberAccess throw.
            var property = type.GetProperty(propertyName);

            var parameter = Expression.Parameter(type, "p");
            var propertyAccess = Expression.MakeMemberAccess(parameter, property);
            var orderByExp = Expression.Lambda(propertyAccess, parameter);

            // The generic arguments are the element type and the key type, e.g. Student and int
            // for "Age"; Quote passes the lambda as an expression tree.
            MethodCallExpression resultExp =
            Expression.Call(typeof(Queryable), method, new Type[] { type, property.PropertyType }, source.Expression, Expression.Quote(orderByExp));
            return source.Provider.CreateQuery<T>(resultExp);
        }

        /// <summary>
        /// 模糊查询
        /// </summary>
        /// <typeparam name="T">实体</typeparam>
        /// <param name="source">数据源</param>
        /// <param name="propertyName">属性列</param>
        /// <param name="keyword">查询关键词</param>
        public static IQueryable<T> Like<T>(this IQueryable<T> source, string propertyName, string keyword)
        {
            Type type = typeof(T);
            var property = type.GetProperty(propertyName);

            var parameter = Expression.Parameter(type, "p");
            
            var memberAccess = Expression.Property(parameter, property);
            // The property must be of type string, or Expression.Call throws; the call becomes a
            // substring match.
            var method = typeof(string).GetMethod("Contains", new[] { typeof(string) });
            var body = Expression.Call(memberAccess, method, Expression.Constant(keyword));
            
            
            var predicate = Expression.Lambda<Func<T, bool>>(body, parameter);
            return source.Where(predicate);
        }
    }
}
