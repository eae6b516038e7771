/*
 * Generic result wrapper for failures: every constructor sets Success to false and stores a
 * message plus optional data.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Concurrent;

namespace GarteVex.Api.Controllers.Core
{
    public class ErrorMessage<T>
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public T? Data { get; set; }

        public ErrorMessage(string message)
        {
            Success = false;
            Message = message;
            Data = default(T);
        }

        public ErrorMessage(string message, T? data)
        {
            Success = false;
            Message = message;
            Data = data;
        }

        public ErrorMessage(string message, Exception ex)
        {
            Success = false;
            Message = message;
            // The cast succeeds only when T is Exception or one of its base types; for any other T
            // it throws InvalidCastException.
            Data = (T?)(object)ex;
        }
    }
}
