/*
 * Gathers one or more GraphQL errors into a single exception whose message is either the lone
 * error's message or all of them joined by newlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GraphQL;

namespace GARVIVEX.ImageProxy.Exceptions
{
    public class GraphQLException : Exception
    {
        private readonly List<GraphQLError> _errors = new();
        
        public GraphQLException(GraphQLError error)
        {
            _errors.Add(error);
        }

        public GraphQLException(IEnumerable<GraphQLError> errors)
        {
            _errors.AddRange(errors);
        }

        public override string Message => _errors.Count == 1 ? _errors.Single().Message : string.Join(Environment.NewLine, _errors.Select(e => e.Message));
    }
}
