/*
 * Reads and writes user records, opening a new DatabaseContext for each call and projecting the
 * user table, inner-joined to the profile table, into UsuarioVM objects that carry the profile
 * name instead of its ID. The three read methods share the same join, so a user whose profile ID
 * matches no profile row is left out of their results. Saving checks that the login and email are
 * not used by another row, then inserts or updates depending on whether the Id already exists.
 * Deleting refuses users whose profile is "Administrador". Errors are reported as plain Exception
 * objects with Portuguese messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TechShop.Framework.Security;
using SOLVIMEX.Models;
using MeldeRen;
using MeldeRen.POCO;

namespace SOLVIMEX.Manager
{
    public class UsuarioManager
    {
        public UsuarioVM ObterDadosUsuario(string usuario)
        {
            using (DatabaseContext db = new DatabaseContext())
            {
                // Looks up the user by exact login, for example the name of the signed-in account,
                // and takes the first joined row.
                var usuarioSelecionado = (from u001 in db.U001_Usuarios
                                          join u002 in db.U002_Perfil_Usuario on u001.U002_Perfil_ID equals u002.U002_ID
                                          where u001.U001_Usuario == usuario
                                          select new UsuarioVM
                                          {
                                              Id = u001.U001_ID,
                                              Usuario = u001.U001_Usuario,
                                              Nome = u001.U001_Nome,
                                              Email = u001.U001_Email,
                                              Desativado = u001.U001_Desativado,
                                              DataCadastro = u001.U001_Data_Cadastro,
                                              Perfil = u002.U002_Nome
                                          }).FirstOrDefault();

                // When nothing matches, an empty UsuarioVM with default property values is
                // returned instead of null, so callers must check its fields rather than test for
                // null.
                return usuarioSelecionado ?? new UsuarioVM { };
            }
        }

        public UsuarioVM ObterUsuarioPorId(int usuarioId)
        {
            using (DatabaseContext db = new DatabaseContext())
            {
                var usuarioSelecionado = (from u001 in db.U001_Usuarios
                                          join u002 in db.U002_Perfil_Usuario on u001.U002_Perfil_ID equals u002.U002_ID
                                          where u001.U001_ID == usuarioId
                                          orderby u001.U001_Nome
                                          select new UsuarioVM
                                          {
                                              Id = u001.U001_ID,
                                              Usuario = u001.U001_Usuario,
                                              Nome = u001.U001_Nome,
                                              Email = u001.U001_Email,
                                              Desativado = u001.U001_Desativado,
                                              DataCadastro = u001.U001_Data_Cadastro,
                                              Perfil = u002.U002_Nome
                                          }).FirstOrDefault();

                // As above, an unknown ID yields an empty object rather than null.
                return usuarioSelecionado ?? new UsuarioVM { };
            }
        }

        public List<UsuarioVM> ObterListaUsuarios()
        {
            using (DatabaseContext db = new DatabaseContext())
            {
                // Returns every user that has a matching profile, sorted by display name; an empty
                // table gives an empty list.
                var usuarios = (from u001 in db.U001_Usuarios
                                join u002 in db.U002_Perfil_Usuario on u001.U002_Perfil_ID equals u002.U002_ID
                                orderby u001.U001_Nome
                                select new UsuarioVM
                                {
                                    Id = u001.U001_ID,
                                    Usuario = u001.U001_Usuario,
                                    Nome = u001.U001_Nome,
                                    Email = u001.U001_Email,
                                    Desativado = u001.U001_Desativado,
                                    DataCadastro = u001.U001_Data_Cadastro,
                                    Perfil = u002.U002_Nome
                                }).ToList();

                return usuarios;
            }
        }

        public void SalvarUsuario(UsuarioVM usuario)
        {
            using (DatabaseContext db = new DatabaseContext())
            {
                // The uniqueness check skips the row with the same Id, so editing a user who keeps
                // their own login passes. For a new user whose Id matches no row, any row with
                // that login is a conflict.
                var usuarioPorNome = db.U001_Usuarios.FirstOrDefault(u => u.U001_Usuario == usuario.Usuario && u.U001_ID != usuario.Id);
                if (usuarioPorNome != null)
                    throw new Exception(string.Format("Usuário {0} já cadastrado.", usuario.Usuario));

                // Email gets the same rule: only another user's row holding this address blocks
                // the save.
                var usuarioPorEmail = db.U001_Usuarios.FirstOrDefault(u => u.U001_Email == usuario.Email && u.U001_ID != usuario.Id);
                if (usuarioPorEmail != null)
                    throw new Exception(string.Format("Email {0} já utilizado por outro usuário.", usuario.Email));

                // Decides between insert and update: no row with this Id means a new user.
                var usuarioEncontrado = db.U001_Usuarios.FirstOrDefault(u => u.U001_ID == usuario.Id);

                // The profile is found by its name, not its ID. If no profile has that name,
                // perfilUsuario is null and reading its U002_ID below throws before anything is
                // saved.
                var perfilUsuario = db.U002_Perfil_Usuario.FirstOrDefault(p => p.U002_Nome == usuario.Perfil);

                if (usuarioEncontrado == null)
                {
                    // New users always get the password passed through Cripto.DoEncryption and a
                    // registration date of local DateTime.Now; any date in the view model is
                    // ignored.
                    U001_Usuarios novoUsuario = new U001_Usuarios
                    {
                        U001_Nome = usuario.Nome,
                        U001_Usuario = usuario.Usuario,
                        U001_Senha = Cripto.DoEncryption(usuario.Senha),
                        U001_Email = usuario.Email,
                        U001_Data_Cadastro = DateTime.Now,
                        U001_Desativado = usuario.Desativado,
                        U002_Perfil_ID = perfilUsuario.U002_ID
                    };
                    db.U001_Usuarios.Add(novoUsuario);
                }
                else
                {
                    usuarioEncontrado.U001_Nome = usuario.Nome;
                    usuarioEncontrado.U001_Usuario = usuario.Usuario;
                    // On update, a null or empty password keeps the stored one, so an edit form
                    // can leave the field blank. The registration date is never changed here.
                    if (!string.IsNullOrEmpty(usuario.Senha))
                        usuarioEncontrado.U001_Senha = Cripto.DoEncryption(usuario.Senha);
                    usuarioEncontrado.U001_Email = usuario.Email;
                    usuarioEncontrado.U001_Desativado = usuario.Desativado;
                    usuarioEncontrado.U002_Perfil_ID = perfilUsuario.U002_ID;

                    // Marking the entity Modified makes Entity Framework write all its columns,
                    // not only the ones that changed.
                    db.Entry(usuarioEncontrado).State = System.Data.Entity.EntityState.Modified;
                }

                // One SaveChanges commits either the insert or the update.
                db.SaveChanges();
            }
        }

        public void ExcluirUsuario(int usuarioId)
        {
            using (DatabaseContext db = new DatabaseContext())
            {
                var usuarioEncontrado = db.U001_Usuarios.FirstOrDefault(u => u.U001_ID == usuarioId);

                // An ID that matches no user is ignored without error.
                if (usuarioEncontrado != null)
                {
                    // The profile is read through the user's navigation property and compared with
                    // an exact, case-sensitive string, so only the profile named exactly
                    // "Administrador" is protected.
                    if (usuarioEncontrado.U002_Perfil_Usuario.U002_Nome != "Administrador")
                    {
                        // Setting the state to Deleted removes the row when SaveChanges runs on
                        // the next line.
                        db.Entry(usuarioEncontrado).State = System.Data.Entity.EntityState.Deleted;
                        db.SaveChanges();
                    }
                    else
                        throw new Exception("Não é possível excluir usuário com perfil do tipo 'Administrador'");
                }
            }
        }
    }
}
